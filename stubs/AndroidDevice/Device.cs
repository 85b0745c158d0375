// Stand-in for an Android device's screen and keys: the console over the Mono.Android stand-in (stubs/Android).
// Start: mono device.exe [path/to/Glossary.dll]; without a path it takes Glossary.dll beside device.exe, else
// the app's build output (src/CALLANIX/Glossary/bin/Debug/net48). Shared preferences: $DEVICE_DATA.
// Commands, one a line: tap N, long N (`long` alone: the page), menu, pick N, check, home, back, turn,
// type TEXT, link HREF, touch, play, pause, wait MS, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace AndroidDevice
{
	public class Device
	{
		readonly TextWriter output;
		string heading;
		List<KeyValuePair<string, Action>> choices;

		/// <summary>Installs the app from its assembly's folder; nothing is started yet.</summary>
		public Device(string appPath, TextWriter output)
		{
			this.output = output;
			Host.Load(appPath);
		}

		public static int Main(string[] args)
		{
			Console.InputEncoding = Console.OutputEncoding = new System.Text.UTF8Encoding(false);
			var dir = AppDomain.CurrentDomain.BaseDirectory;
			var app = args.Length > 0 ? args[0] : Path.Combine(dir, "Glossary.dll");
			if (args.Length == 0 && !File.Exists(app))
				app = Path.Combine(dir, "..", "..", "..", "..", "..", "src", "CALLANIX", "Glossary", "bin", "Debug", "net48", "Glossary.dll");
			if (!File.Exists(app))
			{
				Console.Error.WriteLine("device: no app at " + app);
				return 2;
			}
			var screen = Console.Out;
			Console.SetOut(Console.Error); // the app's own Console output is its log (logcat on Android)
			var device = new Device(app, screen);
			device.Run(Console.In);
			return device.Crashed ? 1 : 0;
		}

		/// <summary>Launches the MainLauncher activity, then runs each input line as a command until the input
		/// ends, `quit`, or the app closes or crashes.</summary>
		public void Run(TextReader input)
		{
			if (!Launch()) return;
			string line;
			while ((line = input.ReadLine()) != null && Step(line)) { }
		}

		public bool Crashed { get; private set; }

		public bool Launch()
		{
			var main = Host.Activities.First(t => t.GetCustomAttribute<ActivityAttribute>().MainLauncher);
			return Act(() => Host.Launch(new Intent { Action = Intent.ActionMain, Component = main }));
		}

		/// <summary>One command, then the screen; false when the session ends.</summary>
		public bool Step(string line)
		{
			output.WriteLine("> " + line);
			var parts = line.Trim().Split(new[] { ' ' }, 2);
			var cmd = parts[0];
			var arg = parts.Length > 1 ? parts[1].Trim() : "";
			int n;
			int.TryParse(arg, out n);
			if (cmd == "quit") return false;
			var open = choices;
			choices = null;
			// Other commands close the search box; Back only closes it.
			if (Host.Search != null && cmd != "type" && cmd != "pick" && cmd != "wait")
			{
				Host.Search = null;
				if (cmd == "back") return Act(null);
			}
			return Act(() => Command(cmd, arg, n, open));
		}

		void Command(string cmd, string arg, int n, List<KeyValuePair<string, Action>> open)
		{
			var top = Host.Top;
			if (top == null) { if (cmd == "wait") Host.Wait(n); return; }
			var views = All(top.content).ToList();
			var list = views.OfType<AdapterView>().FirstOrDefault();
			var web = views.OfType<WebView>().FirstOrDefault();
			var controller = top.mediaController;
			switch (cmd)
			{
				case "tap":
					if (list == null || n < 1 || n > list.Rows.Count) Say("no row " + arg);
					else if (!list.Tap(n - 1)) Say("row " + n + " is disabled");
					break;
				case "long":
					if (arg == "" && web != null) { web.PerformLongClick(); break; } // a long press on the page
					if (list == null || n < 1 || n > list.Rows.Count) { Say("no row " + arg); break; }
					var menu = list.LongPress(n - 1);
					if (menu != null) Open("context menu:", menu, item => top.OnContextItemSelected(item));
					break;
				case "menu":
					if (top.optionsMenu == null)
					{
						var m = new Menu();
						if (!top.OnCreateOptionsMenu(m)) break;
						top.optionsMenu = m;
					}
					if (top.OnPrepareOptionsMenu(top.optionsMenu) && top.OnMenuOpened(0, top.optionsMenu))
						Open("menu:", top.optionsMenu, item => top.OnOptionsItemSelected(item));
					break;
				case "pick":
					if (open != null && n >= 1 && n <= open.Count) open[n - 1].Value();
					else if (open == null && Host.Search != null && n >= 1 && n <= Host.Search.Suggestions.Count) Host.PickSuggestion(n - 1);
					else Say("nothing to pick as " + arg);
					break;
				case "check":
					var box = views.OfType<CheckBox>().FirstOrDefault(b => b.Enabled);
					if (box == null) Say("no check box");
					else box.Toggle();
					break;
				case "home":
					var button = views.OfType<ImageButton>().FirstOrDefault(b => b.Clickable);
					if (button == null) Say("no home button");
					else button.PerformClick();
					break;
				case "back":
					if (open != null) break;
					var key = new KeyEvent();
					if (top.OnKeyDown(Keycode.Back, key)) top.OnKeyUp(Keycode.Back, key);
					break;
				case "turn":
					Host.Turn();
					break;
				case "type":
					if (Host.Search == null) Say("no search box");
					else Host.Ask(arg);
					break;
				case "link":
					if (web == null || !web.Links.Contains(arg)) Say("no link " + arg + " on the page");
					else web.FollowLink(arg);
					break;
				case "touch":
					if (web == null) { Say("no page"); break; }
					web.DispatchTouch(MotionEventActions.Down, 100, 100);
					web.DispatchTouch(MotionEventActions.Up, 100, 100);
					break;
				case "play":
				case "pause":
					if (controller == null || controller.Player == null || !controller.IsShowing) Say("no media controller shown");
					else if (controller.Player.IsPlaying != (cmd == "play")) controller.PressPlayPause();
					break;
				case "wait":
					Host.Wait(n);
					break;
				default:
					Say("unknown command " + cmd);
					break;
			}
		}

		void Say(string text) { output.WriteLine("(" + text + ")"); }

		void Open(string title, Menu menu, Func<IMenuItem, bool> select)
		{
			heading = title;
			choices = menu.Items.Where(i => i.IsVisible).Select(i => new KeyValuePair<string, Action>(i.Title, () => select(i))).ToList();
			if (choices.Count == 0) choices = null;
		}

		/// <summary>Runs an action, then what the main queue has due, then shows the screen. A crash of the
		/// app ends the session, as it would end the app.</summary>
		bool Act(Action action)
		{
			try
			{
				Host.RunDue();
				if (action != null) action();
				Host.RunDue();
			}
			catch (Exception e)
			{
				output.WriteLine("crash: " + e);
				Crashed = true;
				return false;
			}
			foreach (var note in Host.Notices) output.WriteLine(note);
			Host.Notices.Clear();
			var top = Host.Top;
			if (top == null)
			{
				output.WriteLine("(the app has closed)");
				return false;
			}
			output.WriteLine("== {0}: {1} ==", top.GetType().Name, top.Title);
			Show(top.content);
			var c = top.mediaController;
			if (c != null && c.Player != null)
				output.WriteLine("media: {0} {1}/{2} ms, controller {3}", c.Player.IsPlaying ? "playing" : "paused",
					c.Player.CurrentPosition, c.Player.Duration, c.IsShowing ? "shown" : "hidden");
			if (Host.Search != null)
			{
				output.WriteLine("search: \"{0}\"", Host.Search.Query);
				for (int i = 0; i < Host.Search.Suggestions.Count; i++)
					output.WriteLine("  {0}. {1}", i + 1, string.Join(" | ", Host.Search.Suggestions[i].Take(2).Where(s => !string.IsNullOrEmpty(s))));
			}
			if (choices != null)
			{
				output.WriteLine(heading);
				for (int i = 0; i < choices.Count; i++)
					output.WriteLine("  {0}. {1}", i + 1, choices[i].Key);
			}
			return true;
		}

		static IEnumerable<View> All(View v)
		{
			if (v == null || v.Visibility != ViewStates.Visible) return Enumerable.Empty<View>();
			return new[] { v }.Concat(v.Children.SelectMany(All));
		}

		void Show(View v)
		{
			if (v == null || v.Visibility != ViewStates.Visible) return;
			var list = v as AdapterView;
			var box = v as CheckBox;
			var web = v as WebView;
			if (list != null)
			{
				var rows = list.Rows;
				// A fast-scrolled list shows its sections: a letter before the rows of each.
				var indexer = ((ListView)list).FastScrollEnabled ? list.Adapter as ISectionIndexer : null;
				var section = -1;
				for (int i = 0; i < rows.Count; i++)
				{
					if (indexer != null && indexer.GetSectionForPosition(i) != section)
						output.WriteLine("  [{0}]", indexer.GetSections()[section = indexer.GetSectionForPosition(i)]);
					output.WriteLine("  {0}. {1}{2}", i + 1, string.Join(" | ", All(rows[i]).OfType<TextView>().Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t))),
						list.IsRowEnabled(i) ? "" : " (disabled)");
				}
				return;
			}
			if (box != null) output.WriteLine("[{0}] {1}", box.Checked ? "x" : " ", box.Text);
			if (web != null && web.Current != null)
			{
				output.WriteLine("page: {0}{1}", web.Url, web.Current.Html == null ? " (not available)" : "");
				output.WriteLine("page title: {0}", web.Title);
				var links = web.Links.ToList();
				if (links.Count > 0) output.WriteLine("links: {0}", string.Join("  ", links));
				foreach (var script in web.Current.Scripts) output.WriteLine("script: {0}", script);
			}
			foreach (var child in v.Children) Show(child);
		}
	}
}
