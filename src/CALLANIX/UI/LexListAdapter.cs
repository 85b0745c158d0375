/*
 * Binds a LexDataSource's full Items list to a ListView and provides the alphabetic sections for
 * fast scrolling. The constructor builds a table that maps each group index to the list position
 * of that group's first entry. GetPositionForSection reads that table, and GetSectionForPosition
 * scans it. GetSections turns GroupKeys into the section labels. FilteredItems plays no part here.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace CALLANIX.UI
{
	public class LexListAdapter : BaseAdapter<LexEntry>, ISectionIndexer
	{
		readonly Activity context;
		readonly LexDataSource dataSource;
		/// <summary>
		/// Maps section index to the position in Items of that group's first entry; empty groups
		/// get no key.
		/// </summary>
		readonly Dictionary<int, int> alphaIndex;

		public LexListAdapter(Activity context, LexDataSource dataSource)
		{
			this.context = context;
			this.dataSource = dataSource;
			alphaIndex = new Dictionary<int, int>();
			
			for (int i = 0; i < dataSource.GroupKeys.Count; i++)
			{
				var group = dataSource.Groups[i];
				if (group.Count > 0)
					alphaIndex.Add(i, dataSource.Items.IndexOf(group[0]));
			}
		}

		public override LexEntry this[int position] { get { return dataSource.Items[position]; } }
		public override int Count { get { return dataSource.Items.Count; } }

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = this[position];
			if (convertView == null)
				convertView = context.LayoutInflater.Inflate(Resource.Layout.lex_list_item, null);
			convertView.FindViewById<TextView>(Resource.Id.title).Text = item.Title;
			convertView.FindViewById<TextView>(Resource.Id.subtitle).Text = item.Intro;
			return convertView;
		}

		#region ISectionIndexer Members

		public int GetPositionForSection(int section)
		{
			// A section without a table entry throws KeyNotFoundException.
			return alphaIndex[section];
		}

		/// <summary>
		/// Picks the last section whose start is at or before the position, the one holding it.
		/// </summary>
		public int GetSectionForPosition(int position)
		{
			// With starts {0:0, 1:3, 2:5}, position 4 passes for sections 0 and 1 and gives
			// section 1.
			int section = 0;
			for (int i = 0; i < dataSource.GroupKeys.Count; i++)
				if (GetPositionForSection(i) <= position) section = i;
			return section;
		}

		public Java.Lang.Object[] GetSections()
		{
			// Labels are wrapped as Java strings because the Android section indexer works with
			// Java objects.
			var sections = new Java.Lang.Object[dataSource.GroupKeys.Count];
			for (int i = 0; i < sections.Length; i++)
				sections[i] = new Java.Lang.String(dataSource.GroupKeys[i]);
			return sections;
		}

		#endregion
	}
}
