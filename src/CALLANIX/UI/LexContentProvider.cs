/*
 * Serves the current lexicon source to Android search suggestions through a read-only content
 * provider. The static constructor builds the authority from the package name plus ".search" and
 * registers two URI patterns: "lex" (code 1) and "lex/#" (code 2). Query answers with a
 * MatrixCursor in suggestion columns: one row for lex/#, no rows for plain lex, and for any other
 * URI one row per title match on its last path segment. That filtering runs on
 * DataModel.CurrentDataSource and replaces its FilteredItems.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Net;

namespace CALLANIX.UI
{
	[ContentProvider(new string[] { "callanix.ui.search" })]
	public class LexContentProvider : ContentProvider
	{
		public static readonly string ProviderName;
		public static readonly Android.Net.Uri ContentUri;
		static readonly UriMatcher matcher;

		static LexContentProvider()
		{
			ProviderName = Application.Context.PackageName + ".search";
			ContentUri = Android.Net.Uri.Parse("content://" + ProviderName + "/lex");

			// Unmatched URIs give UriMatcher.NoMatch (-1), so they fall into the default branches
			// below.
			matcher = new UriMatcher(UriMatcher.NoMatch);
			matcher.AddURI(ProviderName, "lex", 1);
			matcher.AddURI(ProviderName, "lex/#", 2);

			Console.WriteLine(ProviderName);
		}

		public LexContentProvider() : base() { }

		public override bool OnCreate()
		{
			return true;
		}

		// Delete, Insert and Update all throw, because the provider only answers queries.
		public override int Delete(Android.Net.Uri uri, string selection, string[] selectionArgs)
		{
			throw new NotSupportedException();
		}

		public override Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values)
		{
			throw new NotSupportedException();
		}

		public override int Update(Android.Net.Uri uri, ContentValues values, string selection, string[] selectionArgs)
		{
			throw new NotSupportedException();
		}

		public override string GetType(Android.Net.Uri uri)
		{
			// Gives a directory MIME type for lex and an item type for lex/#; any other URI throws
			// here, even though Query accepts it.
			switch (matcher.Match(uri))
			{
				case 1: /* lex */
					return "vnd.android.cursor.dir/lex/" + ProviderName;
				case 2: /* lex/# */
					return "vnd.android.cursor.item/lex/" + ProviderName;
				default:
					throw new ArgumentException("unsupported uri " + uri, "uri");
			}
		}

		public override ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			int itemIndex = -1;
			string keyword = null;

			switch (matcher.Match(uri))
			{
				case 1: /* lex: */
					break;
				case 2: /* lex/# */
					// The segment after "lex" is an index into the current source's Items, not
					// into FilteredItems; for example, lex/12 returns Items[12].
					itemIndex = Convert.ToInt32(uri.PathSegments.ElementAt(1));
					break;
				default: /* lex?keyword=xxx */
					// The last path segment is used as the search keyword.
					keyword = uri.LastPathSegment.ToLower();
					break;
			}

			var cursor = CreateCursor();

			if (itemIndex >= 0)
			{
				var item = DataModel.CurrentDataSource.Items[itemIndex];
				cursor.NewRow().Add(itemIndex).Add(item.Title).Add(item.Intro).Add(item.Src);
			}
			else if (keyword != null)
			{
				DataModel.CurrentDataSource.Filter(keyword);
				// _ID is the row's position in the filtered list, not the entry's index in Items.
				int i = 0;
				foreach (var item in DataModel.CurrentDataSource.FilteredItems)
					cursor.NewRow().Add(i++).Add(item.Title).Add(item.Intro).Add(item.Src);
			}

			return cursor;
		}

		MatrixCursor CreateCursor()
		{
			// suggest_intent_data carries the entry Src, which LexPageActivity reads back from
			// Intent.DataString when a suggestion is chosen.
			var columns = new String[] { "_ID", "suggest_text_1", "suggest_text_2", "suggest_intent_data" };
			return new MatrixCursor(columns);
		}
	}
}
