/*
 * Runs the glossary app's data model, content provider, section index, web view and timer on a
 * device host and checks the results each rule expects. The constructor clears the model's static
 * caches, so each test loads preferences and data sources from scratch in the order the test reads
 * them. Tests that need the message loop call the device's Launch or Step after they queue work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using CALLANIX.UI;
using Garrivel;
using Xunit;

/// <summary>
/// These tests share static model fields and a process-wide environment variable, so this
/// collection never runs alongside other collections.
/// </summary>
[CollectionDefinition("Glossary", DisableParallelization = true)]
public class GlossaryCollection { }

/// <summary>The rules under job E, through the app's code on the stand-in host.</summary>
[Collection("Glossary")]
public class RuleTests
{
	readonly AndroidDevice.Device dev;

	// Test preferences, and a data model not yet read, as at the app's start.
	public RuleTests()
	{
		// DEVICE_DATA is set before the device is built, pointing it at the same temp folder on
		// every run.
		Environment.SetEnvironmentVariable("DEVICE_DATA", Path.Combine(Path.GetTempPath(), "glossary-rules"));
		dev = new AndroidDevice.Device(typeof(DataModel).Assembly.Location, TextWriter.Null);
		// xUnit builds a new instance for each test, so this reset runs before every test and
		// stops favorites or a data source loaded by an earlier test from carrying over.
		foreach (var name in new[] { "currentDataSource", "dataSources", "favorites" })
			typeof(DataModel).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	[Fact]
	public void FavouriteSlots()
	{
		var prefs = Application.Context.GetSharedPreferences("Favorites", FileCreationMode.Private);
		// weg.html matches no data source, so the model keeps only Goethe and Faust; removing
		// Goethe writes back a Count of 1 with Faust moved into Slot0.
		prefs.Edit().PutInt("Count", 3).PutString("Slot0", "autoren/goethe.html").PutString("Slot1", "weg.html").PutString("Slot2", "literatur/faust.html").Commit();
		Assert.Equal("Goethe", DataModel.Favorites[0].Title);
		DataModel.Favorites.RemoveAt(0);
		Assert.Equal(1, prefs.GetInt("Count", 0));
		Assert.Equal("literatur/faust.html", prefs.GetString("Slot0", null));
	}

	[Fact]
	public void CurrentIndexReadFirstKeepsTheModel()
	{
		var favorites = DataModel.Favorites;
		var sources = DataModel.DataSources;
		// Favorites and DataSources are read before CurrentDataSource, and that later read must
		// not reload the model and replace either instance.
		Assert.Same(sources[0], DataModel.CurrentDataSource);
		Assert.Same(favorites, DataModel.Favorites);
	}

	static Android.Net.Uri Uri(string path) { return Android.Net.Uri.Parse("content://callanix.ui.search/" + path); }

	[Theory]
	[InlineData("search_suggest_query/g", "Goethe,Grass")]
	[InlineData("search_suggest_query/re", "")]
	[InlineData("search_suggest_query/RAS", "Grass")]
	[InlineData("lex/1", "Goethe")]
	public void ProviderQuery(string path, string titles)
	{
		var c = new LexContentProvider().Query(Uri(path), null, null, null, null);
		var found = "";
		while (c.MoveToNext()) found += "," + c.GetString(1);
		Assert.Equal(titles, found.TrimStart(','));
	}

	[Theory]
	[InlineData("lex", "dir")]
	[InlineData("lex/4", "item")]
	[InlineData("quiz", null)]
	public void ProviderType(string path, string kind)
	{
		// A lambda lets the same call either be expected to throw for an unknown path like quiz or
		// be run for its MIME type.
		Func<string> type = () => new LexContentProvider().GetType(Uri(path));
		if (kind == null) Assert.Throws<ArgumentException>(type);
		else Assert.Equal("vnd.android.cursor." + kind + "/lex/callanix.ui.search", type());
	}

	[Theory]
	[InlineData(0, 0, 0)]
	[InlineData(2, 1, 1)]
	[InlineData(3, 2, 3)]
	public void Sections(int position, int section, int start)
	{
		// Positions 1 and 2 fall in section 1, which starts at 1, and position 3 starts section 2.
		var adapter = new LexListAdapter(null, DataModel.CurrentDataSource);
		Assert.Equal(section, adapter.GetSectionForPosition(position));
		Assert.Equal(start, adapter.GetPositionForSection(section));
	}

	class RpcPage : WebViewActivity
	{
		public string Args;
		public void Follow(string url) { OnRpcRequest(url); }
		protected override void OnRpcRequest(string command, IDictionary<string, string> args) { Args = command + ":" + string.Join(",", args.Select(p => p.Key + "=" + p.Value)); }
	}

	[Theory]
	[InlineData("rpc:play?a=1&&b=2&c&d=&=3&e=1=2", "play:a=1,b=2")]
	[InlineData("rpc:play?a=1&a=2", "play:a=2")]
	[InlineData("rpc:play", "play:")]
	public void RpcQuery(string url, string pairs)
	{
		var page = new RpcPage();
		page.Follow(url);
		Assert.Equal(pairs, page.Args);
	}

	[Fact]
	public void TimerRepeatsUntilStopped()
	{
		int ticks = 0;
		AndroidTimer timer = null;
		// The timer is declared first so the lambda can capture it and stop it on the third tick.
		timer = new AndroidTimer(50, () => { if (++ticks == 3) timer.Stop(); });
		timer.Start();
		dev.Launch();
		// At 50 ms a tick, 400 ms leaves room for several more ticks, so a count of exactly 3
		// shows Stop took effect.
		dev.Step("wait 400");
		Assert.Equal(3, ticks);
	}

	[Theory]
	[InlineData("file:///android_asset/Data/Info/index.html", "Data/Info/index.html", false)]
	[InlineData("file:///android_asset/Data/Info/index.html?v=1", "Data/Info/index.html", true)]
	[InlineData("http://example.org/", null, false)]
	public void AssetUrls(string url, string path, bool asData)
	{
		Assert.Equal(path, GarrivelWebView.GetPathFromAssetUrl(url));
		if (path == null) return;
		var view = new GarrivelWebView(Application.Context, null);
		view.LoadAsset(url);
		dev.Launch();
		Assert.Equal("Info", view.Title);
		// With a query string the page is loaded with a stamp= added, so only the start of Url is
		// compared.
		Assert.StartsWith(url, view.Url);
		Assert.Equal(asData, view.Url.Contains("stamp="));
	}

	class ScriptView : GarrivelWebView
	{
		public string Script;
		public ScriptView() : base(Application.Context, null) { }
		public override void LoadUrl(string url) { Script = url; }
	}

	[Fact]
	public void InnerHtmlEscapesQuotesBackslashesAndLineBreaks()
	{
		var view = new ScriptView();
		view.SetInnerHtml("version", "Goethe's \\ \"Faust\"\r\nTeil 2");
		// Single quotes and backslashes are escaped, CR and LF become \r and \n, and double quotes
		// stay as they are.
		Assert.Equal("javascript:(function(){var elem = document.getElementById('version'); if (elem) elem.innerHTML = 'Goethe\\'s \\\\ \"Faust\"\\r\\nTeil 2';})();", view.Script);
	}

	[Theory]
	[InlineData(null, null)]
	[InlineData("ä", "Ä")]
	[InlineData("goethe", "Goethe")]
	public void UpperFirst(string text, string expected)
	{
		Assert.Equal(expected, text.ToUpperFirst());
		Assert.Equal(expected, text.ToUpperFirstInvariant());
	}

	[Theory]
	[InlineData("literatur/faust.html", "Literatur und Medien")]
	[InlineData("weg.html", null)]
	public void DataSourceOfEntry(string src, string name)
	{
		Assert.Equal(name, DataModel.DataSources.GetDataSource(new LexEntry("", "", src, null))?.Name);
	}

	[Fact]
	public void RandomEntriesReachAll()
	{
		var ds = DataModel.DataSources[3];
		// Three hundred draws must reach every item of data source 3 at least once.
		Assert.Equal(ds.Items.Count, Enumerable.Range(0, 300).Select(i => ds.GetRandomEntry()).Distinct().Count());
	}
}
