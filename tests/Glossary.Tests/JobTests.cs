/*
 * Tests run the device console as a separate mono process, one process per Run call. DEVICE_DATA
 * points that process at a per-test folder, and the folder persists across Run calls within one
 * test, so E3 can check state after a restart. Output is cut at each prompt line, and every test
 * picks screens by index. The Collection attribute puts all these tests in one xUnit collection,
 * so they do not run in parallel with each other.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The jobs E1-E9 as the device console's user meets them: each run is `mono device.exe` with typed
/// commands, the app beside it and shared preferences in a fresh folder; s[i] is the screen after command i.</summary>
[Collection("Glossary")]
public class JobTests : IDisposable
{
	/// <summary>
	/// Only a name is made here; the folder exists only if the device creates it, hence the check
	/// in Dispose.
	/// </summary>
	readonly string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public void Dispose() { if (Directory.Exists(data)) Directory.Delete(data, true); }

	string[] Run(params string[] commands)
	{
		var start = new ProcessStartInfo("mono", "\"" + typeof(AndroidDevice.Device).Assembly.Location + "\"")
		{ RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false, StandardOutputEncoding = Encoding.UTF8 };
		start.EnvironmentVariables["DEVICE_DATA"] = data;
		using (var p = Process.Start(start))
		{
			// All commands are sent, then input is closed, so the device reaches end of input
			// after the last one.
			p.StandardInput.Write(string.Join("\n", commands) + "\n");
			p.StandardInput.Close();
			// Output is read to the end before waiting, so a full output pipe cannot block the
			// device's exit.
			var output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			Assert.Equal(0, p.ExitCode);
			// Splits where a line starts with the prompt. "screen\n> home\n== Home" gives
			// ["screen\n", "home\n== Home"], which is why a screen begins with its echoed command.
			return Regex.Split(output, "^> ", RegexOptions.Multiline);
		}
	}

	[Fact]
	public void E1_HomeShowsItsRowsWithFavouritesDisabledWhileEmpty()
	{
		var s = Run("tap 2");
		Assert.StartsWith("== HomeActivity: Literatur-Glossar ==\n  1. Glossar\n  2. Favoriten (disabled)\n  3. Info\n", s[0]);
		// A tap on the disabled row reports the refusal and stays on the home screen.
		Assert.Contains("(row 2 is disabled)\n== HomeActivity", s[1]);
	}

	[Fact]
	public void E2_GlossarListsTheFourGlossariesAndAnEntryListWithSections()
	{
		var s = Run("tap 1", "tap 1");
		Assert.Contains("== LexChooserActivity: Übersicht ==\n  1. Autoren\n  2. Literatur und Medien\n  3. Literaturgeschichte\n  4. alle Lexika\n", s[1]);
		// Section headers such as [B] sit between rows, and the row numbers continue across
		// sections.
		Assert.Matches(@"== LexListActivity: Autoren ==\n  \[B\]\n  1\. Brecht \|.*\n  \[G\]\n  2\. Goethe .*\n  3\. Grass .*\n  \[S\]\n  4\. Schiller ", s[2]);
	}

	[Fact]
	public void E3_EntryPageIsTitledAndItsFavouriteTickOutlivesARestart()
	{
		// In the first run, s[4] follows "check". The second run reuses the same data folder.
		Assert.Contains("[x] Favoriten", Run("tap 1", "tap 1", "tap 2", "check")[4]);
		var s = Run("tap 1", "tap 1", "tap 2");
		Assert.Contains("2. Favoriten | 1 Eintrag", s[0]);
		Assert.Contains("== LexPageActivity: Goethe ==\n[x] Favoriten\npage: file:///android_asset/Data/Lex/autoren/goethe.html\n", s[3]);
	}

	[Fact]
	public void E4_FavouritesOpenAndDeleteByLongPressUntilTheListCloses()
	{
		var s = Run("tap 1", "tap 1", "tap 1", "check", "back", "tap 2", "check", "back", "back", "back", "tap 2", "tap 2", "back",
			"long 1", "pick 1", "back", "tap 2", "long 1", "pick 1");
		// s[10] is home after three backs, with Brecht and Goethe ticked. s[12] opens Goethe,
		// favourite 2. s[14] is the long-press menu. s[15] shows only Goethe left after the
		// deletion. s[16] counts one entry.
		Assert.Contains("2. Favoriten | 2 Einträge", s[10]);
		Assert.Contains("== LexPageActivity: Goethe ==", s[12]);
		Assert.EndsWith("context menu:\n  1. Löschen\n", s[14]);
		Assert.Matches(@"FavoritesListActivity: Favoriten ==\n  1\. Goethe [^\n]*\n$", s[15]);
		Assert.Contains("2. Favoriten | 1 Eintrag", s[16]);
		// Deleting the last favourite ends at home, with the row disabled again.
		Assert.Contains("== HomeActivity: Literatur-Glossar ==\n  1. Glossar\n  2. Favoriten (disabled)", s[19]);
	}

	[Fact]
	public void E5_TypedTextListsSuggestionsAndPickingOneOpensItsPage()
	{
		// Menu item 2 on the entry list is Suche. Each "type" shows the suggestions for its own
		// text: "g" matches two entries, "oet" only Goethe.
		var s = Run("tap 1", "tap 1", "menu", "pick 2", "type g", "type oet", "pick 1");
		Assert.Matches("search: \"g\"\n  1\\. Goethe .*\n  2\\. Grass .*\n$", s[5]);
		Assert.Matches("search: \"oet\"\n  1\\. Goethe [^\n]*\n$", s[6]);
		Assert.Contains("== LexPageActivity: Goethe ==\n[ ] Favoriten\npage: file:///android_asset/Data/Lex/autoren/goethe.html\n", s[7]);
	}

	[Fact]
	public void E6_InfoWritesTheManifestVersionIntoThePage()
	{
		// The version is expected to reach the page as an injected script filling the 'version'
		// element.
		Assert.Contains("== AboutActivity: Info ==\npage: file:///android_asset/Data/Info/index.html\npage title: Info\n"
			+ "script: javascript:(function(){var elem = document.getElementById('version'); if (elem) elem.innerHTML = 'Version 1.0.1';})();", Run("tap 3")[1]);
	}

	[Fact]
	public void E7_MenuItemsFollowTheScreenAndTheHomeButtonFollowsTheDepth()
	{
		// Asserted screens: s[1] home menu, s[3] home from the chooser, s[6] entry-list menu, s[8]
		// menu after "turn", s[10] chooser menu, s[11] home, and s[12] back returning to the
		// chooser.
		var s = Run("menu", "tap 1", "home", "tap 1", "tap 1", "menu", "turn", "menu", "pick 1", "menu", "home", "back");
		Assert.EndsWith("menu:\n  1. Übersicht\n  2. Info\n", s[1]);
		Assert.StartsWith("home\n== HomeActivity", s[3]);
		Assert.EndsWith("menu:\n  1. Übersicht\n  2. Suche\n  3. Info\n", s[6]);
		Assert.EndsWith("menu:\n  1. Übersicht\n  2. Info\n", s[8]);
		Assert.EndsWith("menu:\n  1. Info\n", s[10]);
		Assert.StartsWith("home\n== HomeActivity", s[11]);
		Assert.StartsWith("back\n== LexChooserActivity", s[12]);
	}

	[Fact]
	public void E8_PageLinksOpenTheMediaPageMp3sShowTheControllerGoOutAndBackWalksHistory()
	{
		// Screen indices: s[4] Faust, s[5] back to Goethe, s[6] media page, s[7] loaded mp3, s[8]
		// play, s[9] pause, s[10] touch, and s[16] the external link on the page reached by "tap
		// 3".
		var s = Run("tap 1", "tap 1", "tap 2", "link file:///android_asset/Data/Lex/literatur/faust.html", "back",
			"link rpc:media/goethe.html", "link file:///android_asset/Data/Lex/media/silence.mp3", "play", "pause", "touch",
			"back", "back", "back", "tap 2", "tap 3", "link http://example.org/");
		Assert.Contains("== LexPageActivity: Faust ==", s[4]);
		Assert.Contains("== LexPageActivity: Goethe ==", s[5]);
		Assert.Contains("== MediaPageActivity: Goethe ==\npage: file:///android_asset/Data/Lex/media/goethe.html", s[6]);
		Assert.Matches("media: paused 0/[1-9][0-9]* ms, controller shown", s[7]);
		Assert.Matches("media: playing [0-9]+/[1-9][0-9]* ms, controller shown", s[8]);
		Assert.Matches("media: paused [0-9]+/[0-9]+ ms, controller shown", s[9]);
		Assert.Contains("controller hidden", s[10]);
		// An http link is handed off as a VIEW intent while the page stays open.
		Assert.Contains("VIEW intent: http://example.org/\n== LexPageActivity: Hörspiel", s[16]);
	}

	[Fact]
	public void E9_MediaPageReportsGrowingPlayPositions()
	{
		var play = "link rpc:play?url=file:///android_asset/Data/Lex/media/silence.mp3";
		// s[6] follows the first play link; s[8] holds everything printed during "wait 600".
		var s = Run("tap 1", "tap 1", "tap 2", "link rpc:media/goethe.html", play, play, "play", "wait 600");
		Assert.Matches("media: paused 0/[1-9][0-9]* ms, controller shown", s[6]);
		var times = Regex.Matches(s[8], @"script: javascript:Player_SetCurrentTime\((\d+)\);").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToList();
		// Needs at least two reported positions, each more than 200 ms past the one before.
		// 0,250,500 passes; 0,150 fails, and the message lists the times.
		Assert.True(times.Count >= 2 && times.Zip(times.Skip(1), (a, b) => b - a > 200).All(x => x), string.Join(",", times));
	}
}
