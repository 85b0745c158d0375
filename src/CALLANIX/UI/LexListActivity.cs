/*
 * Lists every entry of DataModel.CurrentDataSource with alphabetic fast scrolling and opens the
 * tapped entry in LexPageActivity. The title and adapter are read from the current source only
 * once, in OnCreate, so a later change to CurrentDataSource does not refresh a list that is
 * already open. The metadata sends search requests from this screen to the activity registered as
 * callanix.ui.LexPageActivity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace CALLANIX.UI
{
	[Activity(ConfigurationChanges = ConfigChanges.Orientation)]
	[MetaData("android.app.default_searchable", Value="callanix.ui.LexPageActivity")]
	public class LexListActivity : BaseActivity
	{
		public LexListActivity() : base() { }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			
			SetContentView(Resource.Layout.LexList);

			this.Title = DataModel.CurrentDataSource.Name;

			var adapter = new LexListAdapter(this, DataModel.CurrentDataSource);
			var listView = FindViewById<ListView>(Resource.Id.listView);
			listView.Adapter = adapter;
			listView.FastScrollEnabled = true;
			listView.ScrollingCacheEnabled = false;
			// Only the Src is passed on; LexPageActivity loads the page from it and looks the
			// entry up again.
			listView.ItemClick += (sender, e) => StartLexPageActivity(adapter[e.Position]);
		}

		#region Base methods & properties
		
		public override int MenuItemId { get { return Resource.Id.dictionary; } }
		/// <summary>
		/// Search is offered only when the screen is not in landscape.
		/// </summary>
		public override bool HasSearch { get { return Resources.Configuration.Orientation != Android.Content.Res.Orientation.Landscape; } }
		public override bool FinishOnHomeButtonClicked { get { return true; } }

		#endregion
		
		void StartLexPageActivity(LexEntry entry)
		{
			var intent = new Intent(this, typeof(LexPageActivity));
			intent.PutExtra("src", entry.Src);
			StartActivity(intent);
		}
	}
}
