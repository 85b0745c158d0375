/*
 * Builds the start screen as a list of three fixed modules (glossary, favorites, info), each tied
 * to a main-menu id. A tap calls the same StartItem as the options menu, so a module and its menu
 * entry open the same screen. Each module's enabled flag comes from IsMenuItemEnabled and its
 * subtitle from GetBadgeIconValue. Both are computed when the screen is created and again on every
 * restart, so a favorites count changed on another screen shows up on return.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CALLANIX;
using CALLANIX.UI;

namespace CALLANIX.UI
{
	[Activity(Label = "", ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation)]
	public class HomeActivity : BaseActivity
	{
		private HomeAdapter adapter;
		private ListView listView;
		private List<ModuleInfo> modules;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView(Resource.Layout.Home);
			// The activity label is empty, so the title is set here from the AppTitle string
			// resource.
			Title = GetString(Resource.String.AppTitle);
			
			modules = new List<ModuleInfo>();
			modules.Add(new ModuleInfo("Glossar", Resource.Drawable.Book, Resource.Id.mainMenuOverview, true));
			modules.Add(new ModuleInfo("Favoriten", Resource.Drawable.Favorite, Resource.Id.mainMenuFavorites, true));
			modules.Add(new ModuleInfo("Info", Resource.Drawable.Info, Resource.Id.mainMenuInfo, true));
			
			// Runs before the adapter exists, so the very first drawing already has the enabled
			// states and subtitles.
			UpdateModules();
			
			adapter = new HomeAdapter(this, modules);
			listView = FindViewById<ListView>(Resource.Id.list);
			listView.Adapter = adapter;
			// Disabled rows report false from the adapter's IsEnabled, so a tap on a module that
			// is off does not reach StartItem.
			listView.ItemClick += (sender, e) => StartItem (adapter[e.Position].MenuId);
		}

		private void UpdateModules()
		{
			foreach(var module in modules)
			{
				module.Enabled = IsMenuItemEnabled (module.MenuId);
				var badgeValue = GetBadgeIconValue(module.MenuId);
				// The badge value becomes a German count: 0 clears the subtitle, 1 gives "1
				// Eintrag", and 3 gives "3 Einträge"; in BaseActivity only favorites returns a
				// nonzero value.
				switch(badgeValue)
				{
					case 0:
						module.Subtitle = null;
						break;
					case 1:
						module.Subtitle = "1 Eintrag";
						break;
					default:
						module.Subtitle = String.Format("{0} Einträge", badgeValue);
						break;
				}
			}
		}

		protected override void OnRestart ()
		{
			base.OnRestart ();
			UpdateModules ();
			// The modules are edited in place and the adapter holds the same list, so invalidating
			// the views redraws them with the new values.
			listView.InvalidateViews();
		}
	}
	
	/// <summary>
	/// Mutable row model for the home list. Subtitle stays null until UpdateModules sets it, and a
	/// null or empty subtitle hides the subtitle view.
	/// </summary>
	public class ModuleInfo
	{
		public ModuleInfo (String title, int imageId, int menuId, bool enabled = true)
		{
			Title = title;
			ImageId = imageId;
			MenuId = menuId;
			Enabled = enabled;
		}

		public String Title
		{
			get;
			set;
		}
		
		public String Subtitle
		{
			get;
			set;
		}
		
		public int ImageId
		{
			get;
			set;
		}
		
		public int MenuId
		{
			get;
			set;
		}
		
		public bool Enabled
		{
			get;
			set;
		}
	}
	
	public class HomeAdapter : BaseAdapter<ModuleInfo>
	{
		protected readonly Activity context;
		protected readonly IList<ModuleInfo> items;

		public HomeAdapter(Activity context, IList<ModuleInfo> items)
			: base()
		{
			this.context = context;
			this.items = items;
		}

		public override ModuleInfo this[int position]
		{
			get { return items [position]; }
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override long GetItemId (int position)
		{
			return position;
		}
		
		/// <summary>
		/// Returning false makes the ListView ask IsEnabled for each row, which is what lets
		/// disabled modules drop out of clicks.
		/// </summary>
		public override bool AreAllItemsEnabled ()
		{
			return false;
		}
		
		public override bool IsEnabled (int position)
		{
			return this[position].Enabled;
		}
		
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var item = this[position];
			
			if(convertView == null)
				convertView = context.LayoutInflater.Inflate(Resource.Layout.HomeItem, null);
			
			var title = convertView.FindViewById<TextView>(Resource.Id.title);
			var subtitle = convertView.FindViewById<TextView>(Resource.Id.subtitle);
			var icon = convertView.FindViewById<ImageView>(Resource.Id.icon);
			
			title.Text = item.Title;
			// Visibility is set in both branches because a recycled row can still carry the state
			// of the row it showed before.
			if(String.IsNullOrEmpty(item.Subtitle))
			{
				subtitle.Visibility = ViewStates.Gone;
			}
			else
			{
				subtitle.Visibility = ViewStates.Visible;
				subtitle.Text = item.Subtitle;
			}
			icon.SetImageResource(item.ImageId);
			
			// Enabled is applied to each child view so disabled rows can use the layout's disabled
			// look; this is also set on every pass because rows are recycled.
			title.Enabled = item.Enabled;
			subtitle.Enabled = item.Enabled;
			icon.Enabled = item.Enabled;
			
			return convertView;			
		}
	}
}
