/*
 * Loads lexicon indexes from XML assets and keeps a stored list of favorite entries, all reached
 * through the static DataModel. The first read of DataSources or Favorites registers four named
 * index files. Each LexDataSource is parsed from its asset only when the collection indexer first
 * asks for it, and is cached after that. Favorites are stored in shared preferences as entry Src
 * strings and are turned back into entries by searching the registered sources in order. Changes
 * to the favorites or to the current source are passed on through DataModel.Changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.IO;
using Android.App;
using Android.Content;

namespace CALLANIX.UI
{
	public static class DataModel
	{
		public const string LexAssetPrefix = "file:///android_asset/Data/Lex/";

		/// <summary>
		/// All three start null; whichever getter first finds dataSources or favorites null runs
		/// Initialize, which sets both.
		/// </summary>
		static LexDataSource currentDataSource;
		static LexDataSourceCollection dataSources;
		static FavoritesDataSource favorites;

		/// <summary>
		/// Returns its argument unchanged, so the paths stay relative to the asset root that
		/// LexDataSource opens them from.
		/// </summary>
		static string GetAbsoluteFileName(string fileName)
		{
			return fileName;
		}

		/// <summary>
		/// Registration order matters: "Autoren" at index 0 becomes the default CurrentDataSource,
		/// and FindBySrc searches the sources in this order, so "alle Lexika" is consulted only
		/// when no earlier source holds the Src.
		/// </summary>
		static void Initialize()
		{
			dataSources = new LexDataSourceCollection();
			dataSources.Add("Autoren", GetAbsoluteFileName("Data/Lex/index1.xml"));
			dataSources.Add("Literatur und Medien", GetAbsoluteFileName("Data/Lex/index2.xml"));
			dataSources.Add("Literaturgeschichte", GetAbsoluteFileName("Data/Lex/index3.xml"));
			dataSources.Add("alle Lexika", GetAbsoluteFileName("Data/Lex/index0.xml"));

			favorites = new FavoritesDataSource();
			// Passes each favorites change on as DataModel.Changed, with the favorites object as
			// sender.
			favorites.Changed += (sender, e) =>
			{
				if (Changed != null) Changed(sender, e);
			};

			if (Changed != null) Changed(null, EventArgs.Empty);
		}

		public static LexDataSourceCollection DataSources {
			get
			{
				if (dataSources == null)
					Initialize();
				return dataSources;
			}
		}

		public static FavoritesDataSource Favorites
		{
			get
			{
				if (favorites == null)
					Initialize();
				return favorites;
			}
		}

		/// <summary>
		/// Defaults to the first registered source, so the first read parses that index file.
		/// </summary>
		public static LexDataSource CurrentDataSource
		{
			get
			{
				if (currentDataSource == null)
				{
					currentDataSource = DataSources[0];
				}
				return currentDataSource;
			}
			set
			{
				currentDataSource = value;
				// Raised on every assignment, even when the same source is set again.
				if (Changed != null) Changed(null, EventArgs.Empty);
			}
		}

		public static event EventHandler Changed;
	}

	public class FavoritesDataSource
	{
		/// <summary>
		/// Null until Items is first read; it is then loaded from preferences once and kept in
		/// memory.
		/// </summary>
		List<LexEntry> items;

		static ISharedPreferences GetPrefs()
		{
			return Application.Context.GetSharedPreferences("Favorites", FileCreationMode.Private);
		}

		/// <summary>
		/// Reads Count, then keys Slot0 to Slot{Count-1}. A slot whose Src is missing or found in
		/// no source is dropped, so Count 3 with Slot1 unresolved yields two items. The next Flush
		/// stores those as Slot0 and Slot1 with Count 2. Resolving may parse every index file.
		/// </summary>
		List<LexEntry> Items
		{
			get
			{
				if (items != null) return items;
				items = new List<LexEntry>();

				var prefs = GetPrefs();
				var count = prefs.GetInt("Count", 0);
				for (int i = 0; i < count; i++)
				{
					var src = prefs.GetString(String.Format("Slot{0}", i), null);
					LexEntry entry;
					LexDataSource ds;
					if (src != null && DataModel.DataSources.FindBySrc(src, out entry, out ds))
						items.Add(entry);
				}

				return items;
			}
		}

		/// <summary>
		/// Rewrites a slot for every item, then Count, commits, and only then raises Changed. Slots
		/// at or beyond the new Count stay in the preferences but are never read, because loading
		/// stops at Count.
		/// </summary>
		void Flush()
		{
			var prefs = GetPrefs();
			using (var editor = prefs.Edit())
			{
				int i = 0;
				foreach (var entry in Items)
					editor.PutString(String.Format("Slot{0}", i++), entry.Src);
				editor.PutInt("Count", Items.Count);
				editor.Commit();
			}

			RaiseChanged();
		}

		public LexEntry this[int i] { get { return Items[i]; } }
		public int Count { get { return Items.Count; } }
		
		/// <summary>
		/// Matches by Src rather than by reference, so an equal entry parsed by another source also
		/// counts as a favorite.
		/// </summary>
		public bool IsFavorite(LexEntry entry)
		{
			if (entry == null) return false;
			return Items.Find(e => e.Src == entry.Src) != null;
		}

		public void Add(LexEntry entry)
		{
			// A Src that is already stored returns here, without a flush or a Changed event.
			if (IsFavorite(entry)) return;
			Items.Add(entry);
			Flush();
		}

		public void Remove(LexEntry entry)
		{
			if (entry == null) return;
			// Removes the first stored entry with the same Src; Flush and Changed still run when
			// nothing matched.
			Items.Remove(Items.Find(e => e.Src == entry.Src));
			Flush();
		}

		public void RemoveAt(int index)
		{
			// The index must be in 0..Count-1, otherwise List throws before anything is saved.
			Items.RemoveAt(index);
			Flush();
		}

		public event EventHandler Changed;

		void RaiseChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	public class LexEntry
	{
		public LexEntry(string title, string intro, string src, string image)
		{
			this.Title = title;
			this.Intro = intro;
			this.Src = src;
			this.Image = image;
		}

		public string Title { get; private set; }
		public string Intro { get; private set; }
		public string Src { get; private set; }
		public string Image { get; private set; }
		public bool HasImage { get { return !string.IsNullOrEmpty(Image); } }
		/// <summary>
		/// Directory part of Src; for example, "a/b.html" gives "a".
		/// </summary>
		public string IndexName { get { return Path.GetDirectoryName(this.Src); } }
	}

	public class LexDataSource
	{
		Random rng = new Random();

		/// <summary>
		/// Parses the index asset in one pass. Each entry element becomes a LexEntry, with its
		/// trimmed text as Intro, and is appended to Items and to the current alpha group.
		/// </summary>
		public LexDataSource(string name, string indexFile)
		{
			Name = name;
			Items = new List<LexEntry>();
			FilteredItems = new List<LexEntry>();
			GroupKeys = new List<string>();
			Groups = new Dictionary<int, List<LexEntry>>();
			EntryBySrc = new Dictionary<string, LexEntry>();
			
			// A new group opens only when alpha differs from the previous entry's. For example,
			// alpha A, A, B, A yields GroupKeys A, B, A and group indexes 0, 1, 2, with the second
			// A kept as a separate group.
			string group = null;
			int cGroup = 0;
			
			var s = Application.Context.Assets.Open(indexFile);
			var doc = XDocument.Load(s);
			foreach (var entry in doc.Descendants("entry"))
			{
				var item = new LexEntry((string)entry.Attribute("name"), ((string)entry).Trim(), (string)entry.Attribute("src"), (string)entry.Attribute("img"));
				
				Items.Add(item);
				// The first entry with a given Src wins the lookup. Later duplicates, and entries
				// without a src attribute (ArgumentNullException derives from ArgumentException),
				// stay in Items but cannot be reached through FindBySrc.
				try { EntryBySrc.Add(item.Src, item); }
				catch (ArgumentException) { /* ignore */ }
				
				var alpha = (string)entry.Attribute("alpha");
				if (alpha != group)
				{
					group = alpha;
					GroupKeys.Add(group);
					// Keys are consecutive from 0, so Groups[i] belongs to GroupKeys[i].
					Groups.Add(cGroup++, new List<LexEntry>());
				}
				Groups[cGroup - 1].Add(item);
			}
			s.Close();
		}
		
		public List<LexEntry> Items { get; private set; }
		public List<LexEntry> FilteredItems { get; private set; }
		public List<string> GroupKeys { get; private set; }
		public Dictionary<int, List<LexEntry>> Groups { get; private set; }
		Dictionary<string, LexEntry> EntryBySrc { get; set; }
		public string Name { get; private set; }

		/// <summary>
		/// Keywords shorter than three characters match title prefixes; longer ones match anywhere
		/// in the title, ignoring case. For example, "Go" matches only titles that start with "go",
		/// while "oet" also matches "Goethe". The result replaces FilteredItems, which the content
		/// provider reads.
		/// </summary>
		public void Filter(string keyword)
		{
			Func<LexEntry, bool> filter;
			
			if (keyword.Length < 3) // startsWith
				filter = e => e.Title.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) == 0;
			else // contains
				filter = e => e.Title.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0;

			FilteredItems = Items.Where(filter).ToList();
		}
		
		public LexEntry FindBySrc(string src)
		{
			LexEntry entry = null;
			// Leaves entry null when the Src is unknown.
			EntryBySrc.TryGetValue(src, out entry);
			return entry;
		}

		public LexEntry GetRandomEntry()
		{
			return Items[rng.Next(Items.Count)];
		}
	}
	
	public class LexDataSourceCollection
	{
		/// <summary>
		/// names keeps the registration order, namePathMap maps each name to its index path, and
		/// dataSources caches sources that have already been parsed.
		/// </summary>
		List<string> names = new List<string>();
		Dictionary<string, string> namePathMap = new Dictionary<string, string>();
		Dictionary<string, LexDataSource> dataSources = new Dictionary<string, LexDataSource>();
		
		public LexDataSourceCollection()
		{
		}
		
		/// <summary>
		/// Parses the source on its first request by name and caches it; an unregistered name
		/// throws KeyNotFoundException from namePathMap.
		/// </summary>
		public LexDataSource this[string name]
		{
			get
			{
				LexDataSource ds;
				if (dataSources.TryGetValue(name, out ds)) return ds;
				
				var path = namePathMap[name];
				ds = new LexDataSource(name, path);
				dataSources.Add(name, ds);
				return ds;
			}
		}
		
		public LexDataSource this[int i]
		{
			get { return this[names[i]]; }
		}
		
		/// <summary>
		/// Returns a copy, so callers cannot reorder the registration list.
		/// </summary>
		public string[] Names { get { return names.ToArray(); } }
		
		public void Add(string name, string path)
		{
			names.Add(name);
			namePathMap.Add(name, path);
		}

		/// <summary>
		/// Searches the sources in registration order, parsing any that are not loaded yet, and
		/// stops at the first hit. On a miss, entry is null but dataSource holds the last source
		/// searched, so callers must check the return value.
		/// </summary>
		public bool FindBySrc(string src, out LexEntry entry, out LexDataSource dataSource)
		{
			entry = null;
			dataSource = null;
			foreach (var dsName in names)
			{
				dataSource = this[dsName];
				entry = dataSource.FindBySrc(src);
				if (entry != null) return true;
			}
			return false;
		}

		public LexEntry FindBySrc(string src)
		{
			foreach (var dsName in names)
			{
				var entry = this[dsName].FindBySrc(src);
				if (entry != null) return entry;
			}
			return null;
		}
		
		/// <summary>
		/// Matches by Src, so this returns the first source in registration order that holds that
		/// Src.
		/// </summary>
		public LexDataSource GetDataSource(LexEntry entry)
		{
			LexDataSource ds;
			if (FindBySrc(entry.Src, out entry, out ds))
				return ds;
			return null;
		}
	}
}
