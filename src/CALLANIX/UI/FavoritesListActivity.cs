/*
 * Lists the entries in DataModel.Favorites. Tapping an entry opens its page, and a long-press
 * context menu deletes it. The adapter wraps the same FavoritesDataSource object that the activity
 * removes from, so a deletion appears once the list views are invalidated. The screen finishes
 * itself when the list becomes empty, checked both after a delete and whenever the screen
 * restarts.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace CALLANIX.UI
{
	[Activity(Label = "Favoriten", ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation)]
	public class FavoritesListActivity : BaseActivity
	{
		private FavoritesListAdapter adapter;
		private ListView listView;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			SetContentView (Resource.Layout.GenericList);
			
			adapter = new FavoritesListAdapter (this, DataModel.Favorites);
			
			listView = FindViewById<ListView> (Resource.Id.list);
			listView.Adapter = adapter;
			listView.FastScrollEnabled = true;
			
			listView.ItemClick += (sender, e) => StartLexPageActivity (adapter [e.Position]);
			// The string resource id is also used as the menu item id, and OnContextItemSelected
			// matches on it.
			listView.ContextMenuCreated += (sender, e) => e.Menu.Add (0, Resource.String.favoritesItemMenuDelete, 0, Resource.String.favoritesItemMenuDelete);
		}

		public override int MenuItemId {
			get { return Resource.Id.mainMenuFavorites; }
		}

		public override bool OnContextItemSelected (IMenuItem item)
		{
			// Only context menus opened from a list row carry AdapterContextMenuInfo; any other
			// menu goes to the base class.
			var info = item.MenuInfo as AdapterView.AdapterContextMenuInfo;
			if (info == null)
				return base.OnContextItemSelected (item);
			
			switch (item.ItemId) {
			case Resource.String.favoritesItemMenuDelete:
				// The row position equals the favorites index, because the adapter maps positions
				// to dataSource indices one to one.
				DataModel.Favorites.RemoveAt (info.Position);
				listView.InvalidateViews ();
				// Deleting the last favorite leaves nothing to show, so the screen closes.
				if (adapter.Count == 0)
					Finish ();
				return true;
			}

			return base.OnContextItemSelected (item);
		}

		protected override void OnRestart ()
		{
			base.OnRestart ();
			// Favorites may have changed while another screen was in front, so the rows are
			// redrawn and an emptied list closes the screen.
			listView.InvalidateViews ();
			if (adapter.Count == 0)
				Finish ();
		}
		
		private void StartLexPageActivity (LexEntry entry)
		{
			Intent intent = new Intent (this, typeof(LexPageActivity));
			// Only the entry's Src is passed to LexPageActivity, under the "src" extra key.
			intent.PutExtra ("src", entry.Src);
			StartActivity (intent);
		}
	}
	
	public class FavoritesListAdapter : BaseAdapter<LexEntry>
	{
		readonly Activity context;
		readonly FavoritesDataSource dataSource;

		public FavoritesListAdapter (Activity context, FavoritesDataSource dataSource)
			: base ()
		{
			this.context = context;
			this.dataSource = dataSource;
		}

		/// <summary>
		/// Rows are read live from the shared data source, so Count and the indexer always reflect
		/// the current favorites.
		/// </summary>
		public override LexEntry this [int position] {
			get { return dataSource[position]; }
		}

		public override int Count {
			get { return dataSource.Count; }
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var item = this [position];

			if (convertView == null)
				convertView = context.LayoutInflater.Inflate (Resource.Layout.ChooserItem2, null);

			convertView.FindViewById<TextView> (Resource.Id.title).Text = item.Title;
			convertView.FindViewById<TextView> (Resource.Id.subtitle).Text = item.Intro;

			return convertView;
		}
	}
}
