/*
 * Connects the app's screens to GarrivelActivity's navigation. The home button returns to
 * HomeActivity, and StartItem maps main-menu ids to screens. The search and favorites entries are
 * dynamic: search appears only when HasSearch is true, and favorites appears only while favorites
 * exist. The favorites count also serves as that entry's badge value.
 */
using Android.App;
using Android.OS;
using Garrivel;
using Android.Views;

namespace CALLANIX.UI
{
	/// <summary>
	/// Base for the app screens; supplies resource ids and menu rules to GarrivelActivity.
	/// </summary>
	public class BaseActivity : GarrivelActivity
	{
		protected override void OnStartHomeActivity ()
		{
			StartActivity(typeof(HomeActivity));
		}

		public override int HomeButtonId
		{
			get { return Resource.Id.menuHome; }
		}

		public override int MainMenuId
		{
			get { return Resource.Menu.mainMenu; }
		}
		
		public override int TitleId
		{
			get { return Resource.Id.title; }
		}

		public override int[] DynamicMenuIds
		{
			get
			{ 
				// GarrivelActivity.OnMenuOpened shows or hides these ids each time the menu opens,
				// based on IsMenuItemEnabled.
				return new[]
				{
					Resource.Id.mainMenuSearch,
					Resource.Id.mainMenuFavorites
				};
			}
		}
		
		protected override bool IsMenuItemEnabled (int menuId)
		{
			switch(menuId)
			{
				case Resource.Id.mainMenuSearch:
					return HasSearch;
				case Resource.Id.mainMenuFavorites:
					// Favorites counts as enabled only while at least one favorite exists, and
					// HomeActivity uses the same check to grey out its favorites row.
					return DataModel.Favorites.Count > 0;
				default:
					return true;
			}
		}
		
		protected override int GetBadgeIconValue (int menuId)
		{
			switch(menuId)
			{
				case Resource.Id.mainMenuFavorites:
					return DataModel.Favorites.Count;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Returns true for a handled id so the base OnOptionsItemSelected stops there, and returns
		/// false for any other id so the base class handles it.
		/// </summary>
		protected override bool StartItem (int menuItemId)
		{
			switch(menuItemId)
			{
				case Resource.Id.mainMenuSearch:
					// Search opens the activity's search request instead of starting a screen.
					OnSearchRequested ();
					return true;
				case Resource.Id.mainMenuOverview:
					StartActivity (typeof(LexChooserActivity));
					return true;
				case Resource.Id.mainMenuInfo:
					StartActivity (typeof(AboutActivity));
					return true;
				case Resource.Id.mainMenuFavorites:
					StartActivity (typeof(FavoritesListActivity));
					return true;
			}

			return false;
		}
	}
}
