// Stand-in for Mono.Android (Xamarin.Android): Android.Content, Android.Content.PM, Android.Content.Res and
// Android.Database, as far as the glossary app calls them. Files come from the app's folder (Host.Root).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		public virtual AssetManager Assets { get { return new AssetManager(); } }
		public virtual Resources Resources { get { return new Resources(); } }
		public virtual string PackageName { get { return Host.Package; } }
		public virtual PackageManager PackageManager { get { return new PackageManager(); } }

		public string GetString(int resId) { return Resources.GetString(resId); }

		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			ISharedPreferences prefs;
			if (!Host.Prefs.TryGetValue(name, out prefs))
				Host.Prefs[name] = prefs = new SharedPreferences(Path.Combine(Host.DataDir, "shared_prefs", name + ".xml"));
			return prefs;
		}

		/// <summary>Asks the system to start it; the start runs from the main queue, as on Android.</summary>
		public virtual void StartActivity(Intent intent) { Host.Post(() => Host.Launch(intent), 0, null); }

		public void StartActivity(Type type) { StartActivity(new Intent(this, type)); }
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSearch = "android.intent.action.SEARCH";

		internal Type Component;
		readonly Dictionary<string, object> extras = new Dictionary<string, object>();

		public Intent() { }
		public Intent(Context packageContext, Type type) { Component = type; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string DataString { get { return Data == null ? null : Data.ToString(); } }

		public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
		public Intent PutExtra(string name, string value) { extras[name] = value; return this; }

		public int GetIntExtra(string name, int defaultValue)
		{
			object v;
			return extras.TryGetValue(name, out v) && v is int ? (int)v : defaultValue;
		}

		public string GetStringExtra(string name)
		{
			object v;
			return extras.TryGetValue(name, out v) ? v as string : null;
		}
	}

	public enum FileCreationMode { Private = 0 }

	public interface ISharedPreferences
	{
		int GetInt(string key, int defValue);
		string GetString(string key, string defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor : IDisposable
	{
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutString(string key, string value);
		bool Commit();
	}

	/// <summary>Kept as Android keeps them: an XML map file per name, read once, written on Commit.</summary>
	class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
	{
		readonly string file;
		readonly Dictionary<string, object> map = new Dictionary<string, object>();
		readonly Dictionary<string, object> edits = new Dictionary<string, object>();

		public SharedPreferences(string file)
		{
			this.file = file;
			if (!File.Exists(file)) return;
			foreach (var e in XDocument.Load(file).Root.Elements())
				map[(string)e.Attribute("name")] = e.Name == "int" ? (object)(int)e.Attribute("value") : e.Value;
		}

		/// <summary>
		/// A key that holds a value of another type gives the default here; Android throws a
		/// ClassCastException.
		/// </summary>
		public int GetInt(string key, int defValue) { object v; return map.TryGetValue(key, out v) && v is int ? (int)v : defValue; }
		public string GetString(string key, string defValue) { object v; return map.TryGetValue(key, out v) && v is string ? (string)v : defValue; }
		/// <summary>
		/// Each Edit call returns this same object and drops any pending edits, so two editors
		/// opened at once share one set of edits; Android returns a separate editor each time.
		/// </summary>
		public ISharedPreferencesEditor Edit() { edits.Clear(); return this; }
		public ISharedPreferencesEditor PutInt(string key, int value) { edits[key] = value; return this; }
		/// <summary>
		/// A null value is stored and written as an empty string element, so it reads back as an
		/// empty string; on Android, putString with null removes the key.
		/// </summary>
		public ISharedPreferencesEditor PutString(string key, string value) { edits[key] = value; return this; }

		public bool Commit()
		{
			foreach (var e in edits) map[e.Key] = e.Value;
			edits.Clear();
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			new XDocument(new XElement("map", map.Select(p => p.Value is int
				? new XElement("int", new XAttribute("name", p.Key), new XAttribute("value", p.Value))
				: new XElement("string", new XAttribute("name", p.Key), p.Value)))).Save(file);
			return true;
		}
	}

	public class ContentValues : Java.Lang.Object { }

	/// <summary>Matches authority and path segments; "#" takes digits, "*" any segment.</summary>
	public class UriMatcher : Java.Lang.Object
	{
		public const int NoMatch = -1;
		readonly int noMatch;
		readonly List<Tuple<string, string[], int>> rules = new List<Tuple<string, string[], int>>();

		public UriMatcher(int code) { noMatch = code; }

		public void AddURI(string authority, string path, int code)
		{
			rules.Add(Tuple.Create(authority, path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries), code));
		}

		public int Match(Android.Net.Uri uri)
		{
			var segs = uri.PathSegments;
			foreach (var r in rules)
				if (r.Item1 == uri.Authority && r.Item2.Length == segs.Count
					&& r.Item2.Select((p, i) => p == "*" || p == segs[i] || p == "#" && segs[i].All(char.IsDigit)).All(b => b))
					return r.Item3;
			return noMatch;
		}
	}

	public abstract class ContentProvider : Java.Lang.Object
	{
		public Context Context { get { return Application.Context; } }
		public abstract bool OnCreate();
		public abstract int Delete(Android.Net.Uri uri, string selection, string[] selectionArgs);
		public abstract Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values);
		public abstract int Update(Android.Net.Uri uri, ContentValues values, string selection, string[] selectionArgs);
		public abstract string GetType(Android.Net.Uri uri);
		public abstract Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ContentProviderAttribute : Attribute
	{
		public ContentProviderAttribute(string[] authorities) { Authorities = authorities; }
		public string[] Authorities { get; private set; }
		public string Name { get; set; }
		public bool Exported { get; set; }
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges { Orientation = 128 }

	[Flags]
	public enum PackageInfoFlags { MetaData = 128 }

	public class PackageInfo : Java.Lang.Object
	{
		public string VersionName;
		public int VersionCode;
	}

	/// <summary>Knows the one installed package, from its AndroidManifest.xml.</summary>
	public class PackageManager : Java.Lang.Object
	{
		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			if (packageName != Host.Package)
				throw new NameNotFoundException();
			var m = Host.Manifest.Root;
			return new PackageInfo
			{
				VersionName = (string)m.Attribute(Host.A + "versionName"),
				VersionCode = (int?)m.Attribute(Host.A + "versionCode") ?? 0
			};
		}

		public class NameNotFoundException : Exception { }
	}
}

namespace Android.Content.Res
{
	public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

	public class Configuration : Java.Lang.Object
	{
		public Orientation Orientation { get; set; }
	}

	public class Resources : Java.Lang.Object
	{
		public Configuration Configuration { get { return Host.Config; } }

		public string GetString(int id)
		{
			string s;
			if (Host.Strings.TryGetValue(Host.Name("String", id) ?? "", out s)) return s;
			throw new NotFoundException();
		}

		public class NotFoundException : Exception { }
	}

	/// <summary>Reads the files under the app's Assets folder.</summary>
	public class AssetManager : Java.Lang.Object
	{
		internal static string PathOf(string fileName) { return Path.Combine(Host.Root, "Assets", fileName); }

		public Stream Open(string fileName) { return File.OpenRead(PathOf(fileName)); }

		public AssetFileDescriptor OpenFd(string fileName)
		{
			var path = PathOf(fileName);
			return new AssetFileDescriptor
			{
				FileDescriptor = new Java.IO.FileDescriptor { Path = path },
				StartOffset = 0,
				Length = new FileInfo(path).Length
			};
		}
	}

	public class AssetFileDescriptor : Java.Lang.Object
	{
		public Java.IO.FileDescriptor FileDescriptor { get; internal set; }
		public long StartOffset { get; internal set; }
		public long Length { get; internal set; }

		/// <summary>Nothing is held open: the descriptor here is only the asset's path.</summary>
		public void Close() { }
	}
}

namespace Android.Database
{
	public interface ICursor
	{
		bool MoveToNext();
		int GetColumnIndex(string columnName);
		string GetString(int columnIndex);
		void Close();
	}

	public class MatrixCursor : Java.Lang.Object, ICursor
	{
		readonly string[] columns;
		readonly List<List<object>> rows = new List<List<object>>();
		int position = -1;

		public MatrixCursor(string[] columnNames) { columns = columnNames; }

		public RowBuilder NewRow()
		{
			var row = new List<object>();
			rows.Add(row);
			return new RowBuilder { row = row };
		}

		public bool MoveToNext() { return ++position < rows.Count; }
		public int GetColumnIndex(string columnName) { return Array.IndexOf(columns, columnName); }
		public string GetString(int columnIndex)
		{
			var row = rows[position];
			// A column index outside the row gives null here; Android's MatrixCursor throws a
			// CursorIndexOutOfBoundsException.
			return columnIndex >= 0 && columnIndex < row.Count && row[columnIndex] != null ? row[columnIndex].ToString() : null;
		}
		public void Close() { }

		public class RowBuilder : Java.Lang.Object
		{
			internal List<object> row;
			public RowBuilder Add(object columnValue) { row.Add(columnValue); return this; }
		}
	}
}
