// Stand-in for Mono.Android (Xamarin.Android): Android.App, as far as the glossary app calls it, and the Host
// that plays the system's part: it loads the app's folder, keeps the activity stack and the main queue, and
// inflates the app's resources. The device console (stubs/AndroidDevice) drives it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public string Name { get; set; }
		public string Theme { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class MetaDataAttribute : Attribute
	{
		public MetaDataAttribute(string name) { Name = name; }
		public string Name { get; private set; }
		public string Value { get; set; }
		public string Resource { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) { Actions = actions; }
		public string[] Actions { get; private set; }
	}

	public class Application : Context
	{
		public static Context Context { get { return Host.AppContext; } }
	}

	public class Activity : Context
	{
		internal enum State { Created, Resumed, Paused, Stopped }
		internal State state;
		internal bool finishing;
		internal View content;
		internal Menu optionsMenu;
		internal MediaController mediaController;
		string title;

		public Intent Intent { get; set; }

		public string Title
		{
			get { return title; }
			set { title = value; OnTitleChanged(new Java.Lang.String(value), new Color()); }
		}

		internal ActivityAttribute Info { get { return GetType().GetCustomAttribute<ActivityAttribute>() ?? new ActivityAttribute(); } }
		internal void Attach(Intent intent) { Intent = intent; title = Host.Text(Info.Label ?? Host.Label); }

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }

		/// <summary>Android tells the title once the activity has started.</summary>
		protected virtual void OnPostCreate(Bundle savedInstanceState) { OnTitleChanged(new Java.Lang.String(title), new Color()); }

		protected virtual void OnTitleChanged(ICharSequence title, Color color) { }
		public virtual void OnConfigurationChanged(Configuration newConfig) { }

		/// <summary>
		/// The savedInstanceState passed here is always null, even when Turn remakes the activity,
		/// and no state is saved beforehand; Android passes the remade activity the Bundle filled
		/// in OnSaveInstanceState.
		/// </summary>
		internal void Create() { OnCreate(null); }
		internal void Start() { OnStart(); OnPostCreate(null); }
		internal void Restart() { OnRestart(); OnStart(); }
		internal void Resume() { OnResume(); state = State.Resumed; }
		internal void Pause() { OnPause(); state = State.Paused; }
		internal void Stop() { OnStop(); state = State.Stopped; }
		internal void Destroy() { OnDestroy(); }

		public void SetContentView(int layoutResID) { content = Host.Build(this, Host.Xml("layout", layoutResID)); }
		public View FindViewById(int id) { return content == null ? null : content.FindViewById(id); }
		public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }
		public MenuInflater MenuInflater { get { return new MenuInflater(); } }
		public LayoutInflater LayoutInflater { get { return new LayoutInflater { context = this }; } }

		public void Finish()
		{
			finishing = true;
			Host.Post(Host.Settle, 0, null);
		}

		public virtual bool OnCreateOptionsMenu(IMenu menu) { return true; }
		public virtual bool OnPrepareOptionsMenu(IMenu menu) { return true; }
		public virtual bool OnMenuOpened(int featureId, IMenu menu) { return true; }
		public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
		public virtual bool OnContextItemSelected(IMenuItem item) { return false; }

		/// <summary>Back is tracked on the way down and acted on, by OnBackPressed, on the way up.</summary>
		public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			if (keyCode != Keycode.Back) return false;
			e.StartTracking();
			return true;
		}

		public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
		{
			// In this stub a canceled Back key still calls OnBackPressed; Android's Activity also
			// requires the event not to be canceled.
			if (keyCode != Keycode.Back || !e.IsTracking) return false;
			OnBackPressed();
			return true;
		}

		public virtual void OnBackPressed() { Finish(); }

		public virtual bool OnSearchRequested() { return Host.StartSearch(this); }
	}

	/// <summary>The search box that OnSearchRequested opens, asking the searchable activity's provider.</summary>
	class SearchBox
	{
		internal Type Target;
		internal string Authority, Action, Query = "";
		internal List<string[]> Suggestions = new List<string[]>();
	}

	internal static class Host
	{
		internal static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
		internal class Posted { public long Due; public Action Run; public object Owner; }

		internal static Assembly App;
		internal static string Root, Package, Label, DataDir;
		internal static Type ResourceClass;
		internal static XDocument Manifest;
		internal static Dictionary<string, string> Strings;
		internal static Context AppContext;
		internal static Configuration Config;
		internal static List<Activity> Stack = new List<Activity>();
		internal static List<Posted> Queue = new List<Posted>();
		internal static Dictionary<string, ISharedPreferences> Prefs = new Dictionary<string, ISharedPreferences>();
		internal static Dictionary<string, ContentProvider> Providers = new Dictionary<string, ContentProvider>();
		internal static List<string> Notices = new List<string>();
		internal static SearchBox Search;
		static readonly Stopwatch clock = Stopwatch.StartNew();

		internal static long Now { get { return clock.ElapsedMilliseconds; } }
		internal static Activity Top { get { return Stack.LastOrDefault(); } }

		/// <summary>Installs the app: its assembly, the files beside it, and a fresh device state.
		/// Shared preferences go to $DEVICE_DATA/shared_prefs, by default ~/.device/(package)/shared_prefs.</summary>
		internal static void Load(string appPath)
		{
			Root = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(appPath));
			if (App == null) AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
			{
				var f = System.IO.Path.Combine(Root, new AssemblyName(e.Name).Name + ".dll");
				return File.Exists(f) ? Assembly.LoadFrom(f) : null;
			};
			App = Assembly.LoadFrom(appPath);
			ResourceClass = App.GetType(App.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>().FullName);
			Strings = XDocument.Load(System.IO.Path.Combine(Root, "Resources", "values", "strings.xml")).Root
				.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
			Manifest = XDocument.Load(System.IO.Path.Combine(Root, "Properties", "AndroidManifest.xml"));
			Package = (string)Manifest.Root.Attribute("package");
			Label = (string)Manifest.Root.Element("application")?.Attribute(A + "label") ?? Package;
			DataDir = Environment.GetEnvironmentVariable("DEVICE_DATA")
				?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".device", Package);
			Config = new Configuration { Orientation = Orientation.Portrait };
			Stack.Clear(); Queue.Clear(); Prefs.Clear(); Providers.Clear(); Notices.Clear();
			Search = null;
			AppContext = new Application();
		}

		internal static IEnumerable<Type> Activities { get { return App.GetTypes().Where(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>() != null); } }

		// The main queue (the UI thread's looper)

		internal static void Post(Action run, long delay, object owner)
		{
			Queue.Add(new Posted { Due = Now + delay, Run = run, Owner = owner });
		}

		/// <summary>Runs what has come due, oldest first, including what those runs post for now.</summary>
		internal static void RunDue()
		{
			for (;;)
			{
				var next = Queue.Where(p => p.Due <= Now).OrderBy(p => p.Due).FirstOrDefault();
				if (next == null) return;
				Queue.Remove(next);
				next.Run();
			}
		}

		/// <summary>Lets ms of real time pass, running each post when it comes due.</summary>
		internal static void Wait(long ms)
		{
			var end = Now + ms;
			for (;;)
			{
				RunDue();
				var next = Queue.Count == 0 ? end : Math.Min(end, Queue.Min(p => p.Due));
				if (next > Now) Thread.Sleep((int)(next - Now));
				if (Now >= end) { RunDue(); return; }
			}
		}

		// Activities

		/// <summary>Starts the intent's activity: the one below is paused, the new one created, started and
		/// resumed, then the one below stopped (and finished if NoHistory). An intent for no activity of the
		/// app (a VIEW of a web address) goes outside the app and is noted for the console.</summary>
		internal static void Launch(Intent intent)
		{
			// When the intent names no component, only its action is matched, and the first
			// activity with such a filter wins; Android also matches category and data, and offers
			// a chooser when several activities match.
			var type = intent.Component ?? Activities.FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));
			if (type == null)
			{
				Notices.Add(string.Format("{0} intent: {1}", intent.Action == Intent.ActionView ? "VIEW" : intent.Action, intent.DataString));
				return;
			}
			var below = Top;
			if (below != null && below.state == Activity.State.Resumed) below.Pause();
			var a = (Activity)Activator.CreateInstance(type);
			a.Attach(intent);
			Stack.Add(a);
			a.Create();
			if (!a.finishing)
			{
				a.Start();
				a.Resume();
				if (below != null && below.state != Activity.State.Stopped) below.Stop();
				if (below != null && below.Info.NoHistory) below.finishing = true;
			}
			Settle();
		}

		/// <summary>Takes finished activities off the stack and brings the top one back to the front.</summary>
		internal static void Settle()
		{
			for (;;)
			{
				foreach (var f in Stack.Where(x => x.finishing && x != Top).ToList()) { Stack.Remove(f); f.Destroy(); }
				var t = Top;
				if (t == null) return;
				if (t.finishing)
				{
					Stack.Remove(t);
					if (t.state == Activity.State.Resumed) t.Pause();
					if (t.state == Activity.State.Paused) t.Stop();
					t.Destroy();
					continue;
				}
				if (t.state == Activity.State.Resumed) return;
				if (t.state == Activity.State.Stopped) t.Restart();
				t.Resume();
			}
		}

		/// <summary>Turning the device: activities that handle orientation changes are told, others are made anew.</summary>
		internal static void Turn()
		{
			Config.Orientation = Config.Orientation == Orientation.Portrait ? Orientation.Landscape : Orientation.Portrait;
			var t = Top;
			if (t == null) return;
			if ((t.Info.ConfigurationChanges & ConfigChanges.Orientation) != 0) { t.OnConfigurationChanged(Config); return; }
			Stack.Remove(t);
			t.Pause(); t.Stop(); t.Destroy();
			Launch(t.Intent);
		}

		// Search

		static MetaDataAttribute Meta(Type t, string name) { return t.GetCustomAttributes<MetaDataAttribute>().FirstOrDefault(m => m.Name == name); }

		internal static bool StartSearch(Activity from)
		{
			var t = from.GetType();
			if (Meta(t, "android.app.searchable") == null)
			{
				var name = Meta(t, "android.app.default_searchable")?.Value;
				t = Activities.FirstOrDefault(x => string.Equals(x.GetCustomAttribute<ActivityAttribute>().Name ?? x.FullName, name, StringComparison.OrdinalIgnoreCase));
				if (t == null || Meta(t, "android.app.searchable") == null) return false;
			}
			var x0 = Xml("xml", IdOf(Meta(t, "android.app.searchable").Resource));
			Search = new SearchBox
			{
				Target = t,
				Authority = (string)x0.Attribute(A + "searchSuggestAuthority"),
				Action = (string)x0.Attribute(A + "searchSuggestIntentAction") ?? Intent.ActionSearch
			};
			return true;
		}

		/// <summary>Typed text asks the provider at content://authority/search_suggest_query/text.</summary>
		internal static void Ask(string text)
		{
			Search.Query = text;
			Search.Suggestions.Clear();
			if (text.Length == 0 || Search.Authority == null) return;
			var c = Provider(Search.Authority).Query(Android.Net.Uri.Parse("content://" + Search.Authority + "/search_suggest_query/" + Uri.EscapeDataString(text)), null, null, null, null);
			var cols = new[] { "suggest_text_1", "suggest_text_2", "suggest_intent_data" }.Select(c.GetColumnIndex).ToArray();
			while (c.MoveToNext())
				Search.Suggestions.Add(cols.Select(i => i < 0 ? null : c.GetString(i)).ToArray());
			c.Close();
		}

		internal static void PickSuggestion(int i)
		{
			var s = Search.Suggestions[i];
			var intent = new Intent(Search.Action, s[2] == null ? null : Android.Net.Uri.Parse(s[2])) { Component = Search.Target };
			intent.PutExtra("query", Search.Query);
			Search = null;
			Post(() => Launch(intent), 0, null);
		}

		static ContentProvider Provider(string authority)
		{
			ContentProvider p;
			if (Providers.TryGetValue(authority, out p)) return p;
			var t = App.GetTypes().First(x => x.GetCustomAttribute<ContentProviderAttribute>()?.Authorities.Contains(authority) == true);
			// In this stub a provider is made, and its OnCreate run, on the first query to its
			// authority; Android creates an app's providers when its process starts, before any
			// activity.
			p = (ContentProvider)Activator.CreateInstance(t);
			p.OnCreate();
			return Providers[authority] = p;
		}

		// Resources

		internal static string Name(string kind, int id)
		{
			var t = ResourceClass.GetNestedType(kind);
			return t == null ? null : t.GetFields().Where(f => f.IsLiteral && (int)f.GetRawConstantValue() == id).Select(f => f.Name).FirstOrDefault();
		}

		/// <summary>"@+id/x", "@id/x", "@xml/x"... to the app's Resource field; "@android:id/x" to Android.Resource.Id.</summary>
		internal static int IdOf(string reference)
		{
			if (reference == null) return 0;
			var parts = reference.TrimStart('@', '+').Split('/');
			var kind = parts[0].StartsWith("android:") ? typeof(Android.Resource.Id) : ResourceClass.GetNestedType(char.ToUpper(parts[0][0]) + parts[0].Substring(1));
			var f = kind.GetField(parts[1], BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
			if (f == null) throw new Resources.NotFoundException();
			return (int)f.GetRawConstantValue();
		}

		internal static string Text(string value)
		{
			return value != null && value.StartsWith("@string/") ? Strings[value.Substring(8)] : value;
		}

		internal static XElement Xml(string folder, int id)
		{
			var name = Name(char.ToUpper(folder[0]) + folder.Substring(1), id) ?? throw new Resources.NotFoundException();
			var path = System.IO.Path.Combine(Root, "Resources", folder, name + ".xml");
			if (!File.Exists(path)) path = System.IO.Path.ChangeExtension(path, ".axml");
			return XDocument.Load(path).Root;
		}

		class Attrs : Java.Lang.Object, IAttributeSet { }

		/// <summary>One layout element to its view: plain names are the Android classes, dotted names the
		/// app's own, made through their (Context, IAttributeSet) constructor.</summary>
		internal static View Build(Context context, XElement e)
		{
			var name = e.Name.LocalName;
			var type = name.Contains('.')
				? new[] { App }.Concat(App.GetReferencedAssemblies().Select(Assembly.Load)).SelectMany(a => a.GetTypes())
					.First(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
				: new[] { "Android.Widget.", "Android.Webkit.", "Android.Views." }.Select(ns => typeof(View).Assembly.GetType(ns + name)).FirstOrDefault(t => t != null)
					?? (e.HasElements ? typeof(ViewGroup) : typeof(View));
			var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
			// The IAttributeSet given to the constructor carries none of the element's attributes,
			// and only id, text and visibility are applied below; Android passes every attribute,
			// and the view reads the ones it knows.
			var v = (View)(ctor != null ? ctor.Invoke(new object[] { context, new Attrs() }) : Activator.CreateInstance(type));
			v.context = context;
			v.Id = IdOf((string)e.Attribute(A + "id"));
			var text = (string)e.Attribute(A + "text");
			if (text != null && v is TextView) ((TextView)v).Text = Text(text);
			var visibility = (string)e.Attribute(A + "visibility");
			if (visibility != null) v.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), visibility, true);
			foreach (var child in e.Elements())
				((ViewGroup)v).AddView(Build(context, child));
			return v;
		}
	}
}
