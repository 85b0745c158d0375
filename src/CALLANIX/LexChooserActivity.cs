/*
 * Lists the data sources in DataModel.DataSources and, when one is tapped, makes it
 * DataModel.CurrentDataSource and then opens LexListActivity. The adapter takes its row count from
 * DataSources.Names and each row's item from the DataSources indexer. A list position is therefore
 * also a data-source index.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CALLANIX;
using CALLANIX.UI;

namespace CALLANIX
{
	[Activity(Label="Übersicht", ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation)]
	public class LexChooserActivity : CALLANIX.UI.BaseActivity
	{
		private ListView listView;
		private LexChooserAdapter adapter;

		public override int MenuItemId
		{
			get { return Resource.Id.mainMenuOverview; }
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.GenericList);
			adapter = new LexChooserAdapter(this);
			
			listView = FindViewById<ListView>(Resource.Id.list);
			listView.Adapter = adapter;
			listView.FastScrollEnabled = true;
			
			// The tap position is used as a data-source index, which holds because the adapter
			// builds row n from DataSources[n].
			listView.ItemClick += (sender, e) => OnListItemClick(e.Position);
		}

		private void OnListItemClick(int position)
		{
			// The current source is assigned before the next screen starts, so it is already in
			// place when LexListActivity is created.
			DataModel.CurrentDataSource = DataModel.DataSources[position];
			var intent = new Intent (this, typeof(LexListActivity));
			StartActivity(intent);	
		}
	}

	public class LexChooserAdapter : BaseAdapter<LexDataSource>
	{
		readonly Activity context;
		
		public LexChooserAdapter(Activity context) : base()
		{
			this.context = context;
		}

		public override LexDataSource this[int position]
		{
			get { return DataModel.DataSources [position]; }
		}

		public override int Count
		{
			// The count comes from Names.Length while rows come from the DataSources indexer, so
			// the two must have the same length for every row to resolve.
			get { return DataModel.DataSources.Names.Length; }
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			// Recycled rows are reused as they are, and only a null convertView inflates a new
			// ChooserItem row.
			if(convertView == null)
				convertView = context.LayoutInflater.Inflate(Resource.Layout.ChooserItem, null);
			
			// The ChooserItem layout must contain a TextView with the platform text1 id for this
			// lookup to find it.
			convertView.FindViewById<TextView>(Android.Resource.Id.Text1).Text = this[position].Name;
			
			return convertView;
		}
	}
}
