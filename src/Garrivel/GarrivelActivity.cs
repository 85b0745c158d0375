/*
 * Base activity that tracks how deep a screen sits in the navigation chain. It also drives a
 * custom home button, the options menu and a title view from ids that subclasses supply. Each
 * StartActivity(Intent) call passes a "navigationDepth" one higher than the current screen's, so a
 * screen opened from a depth-0 screen has depth 1. When the menu opens, the item for the current
 * screen is hidden and dynamic items appear only if IsMenuItemEnabled allows. Selected items go to
 * StartItem first.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Graphics;
using Java.Lang;
using Android.Views;
using Android.Widget;

namespace Garrivel
{
	public class GarrivelActivity : Activity
	{
		private ImageButton homeButton;
		private int navigationDepth;

		public virtual int[] DynamicMenuIds
		{
			get { return new int[0]; }
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			// A screen started without the extra, such as the first one opened, has depth 0.
			navigationDepth = Intent.GetIntExtra ("navigationDepth", 0);
		}

		public override void StartActivity (Intent intent)
		{
			// The depth is written into the caller's intent before it starts the next screen.
			intent.PutExtra ("navigationDepth", navigationDepth + 1);
			base.StartActivity(intent);
		}

		public virtual int HomeButtonId
		{
			get { return 0; }
		}
		
		protected override void OnStart ()
		{
			base.OnStart ();
			// The button is looked up in OnStart because subclasses set their layout after
			// base.OnCreate; a zero id or a missing view leaves no button, and a found button is
			// wired once.
			if(homeButton == null && HomeButtonId != 0)
			{
				homeButton = FindViewById<ImageButton>(HomeButtonId);
				if(homeButton != null)
				{
					homeButton.Click += (e, i) => OnHomeButtonClicked();
				}
			}
		}
		
		public virtual bool FinishOnHomeButtonClicked
		{
			get { return false; }
		}
		
		protected virtual void OnHomeButtonClicked()
		{
			// Depth 1 simply finishes back to the screen it came from, depth 3 starts the home
			// screen, and depth 0 does nothing unless FinishOnHomeButtonClicked is true.
			if(navigationDepth == 1 || FinishOnHomeButtonClicked)
			{
				Finish();
			}
			else if(navigationDepth > 1)
			{
				OnStartHomeActivity();
			}
		}

		protected virtual void OnStartHomeActivity ()
		{
		}
		
		public virtual int MainMenuId
		{
			get { return 0; }
		}
		
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			if(MainMenuId != 0)
			{
				// With a nonzero MainMenuId, the menu is inflated and shown without calling the
				// base method.
				MenuInflater.Inflate(MainMenuId, menu);
				return true;
			}
			
			return base.OnCreateOptionsMenu (menu);
		}

		public virtual bool HasSearch
		{
			get { return false; }
		}

		public virtual int MenuItemId
		{
			get { return 0; }
		}

		public virtual string HelpContext
		{
			get { return null; }
		}

		protected virtual bool IsMenuItemEnabled (int menuId)
		{
			return true;
		}

		protected virtual int GetBadgeIconValue (int menuId)
		{
			return 0;
		}
		
		public override bool OnMenuOpened (int featureId, IMenu menu)
		{
			// Runs on every menu opening, so dynamic items reflect the current state, for example
			// whether favorites exist.
			foreach(var dynamicMenuId in DynamicMenuIds)
			{
				var item = menu.FindItem (dynamicMenuId);
				if(item != null)
					item.SetVisible (IsMenuItemEnabled (dynamicMenuId));
			}
			// The entry for the screen already showing is hidden.
			if(MenuItemId != 0)
			{
				var item = menu.FindItem (MenuItemId);
				if(item != null)
					item.SetVisible (false);
			}
			
			return base.OnMenuOpened (featureId, menu);
		}
		
		protected virtual bool StartItem (int menuItemId)
		{
			return false;
		}
		
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if(StartItem (item.ItemId))
				return true;

			return base.OnOptionsItemSelected (item);
		}

		public virtual int TitleId
		{
			get { return 0; }
		}
		
		protected override void OnTitleChanged (ICharSequence title, Color color)
		{
			base.OnTitleChanged (title, color);
				
			// The title is also copied into the layout's own title view when TitleId is set and
			// that view exists.
			if(TitleId != 0)
			{
				var titleTextView = FindViewById<TextView>(TitleId);
				if(titleTextView != null)
				{
					titleTextView.Text = title.ToString();
				}
			}
		}
	}
}
