// Stand-in for Mono.Android (Xamarin.Android): Android.Webkit and Android.Media, as far as the glossary app
// calls them. The WebView reads pages from the app's assets and keeps javascript: URLs without running them;
// the MediaPlayer keeps time without making sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual void OnPageFinished(WebView view, string url) { }
		public virtual bool ShouldOverrideUrlLoading(WebView view, string url) { return false; }
	}

	public class WebChromeClient : Java.Lang.Object
	{
		public virtual void OnReceivedTitle(WebView view, string title) { }
	}

	public class WebView : ViewGroup
	{
		internal class Page { public string Url, Html, Title; public List<string> Scripts = new List<string>(); }

		const string AssetPrefix = "file:///android_asset/";
		readonly Handler handler = new Handler();
		internal readonly List<Page> History = new List<Page>();
		internal int Index = -1;
		WebViewClient client;
		WebChromeClient chrome;

		public WebView(Context context, IAttributeSet attrs) : base() { this.context = context; }
		public WebView(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs) { }

		public WebSettings Settings { get; } = new WebSettings();
		internal Page Current { get { return Index < 0 ? null : History[Index]; } }
		public string Url { get { return Current == null ? null : Current.Url; } }
		public string Title { get { return Current == null ? null : Current.Title; } }

		public void SetWebViewClient(WebViewClient client) { this.client = client; }
		public void SetWebChromeClient(WebChromeClient client) { chrome = client; }

		/// <summary>javascript: URLs are kept on the current page; others load later from the main queue.</summary>
		public virtual void LoadUrl(string url)
		{
			if (url.StartsWith("javascript:"))
			{
				if (Current != null) Current.Scripts.Add(url);
				return;
			}
			string html = null;
			if (url.StartsWith(AssetPrefix))
			{
				var file = Android.Content.Res.AssetManager.PathOf(System.Uri.UnescapeDataString(url.Substring(AssetPrefix.Length).Split('?', '#')[0]));
				// A missing asset still becomes a page, with null HTML and no error callback,
				// unlike Android, which reports the failed load to the WebViewClient.
				if (File.Exists(file)) html = File.ReadAllText(file);
			}
			Load(url, html);
		}

		public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
		{
			// The mime type, encoding and history URL are ignored here: the data is kept as given
			// and the history entry takes the base URL, unlike Android, which uses historyUrl for
			// the history entry.
			Load(baseUrl ?? "about:blank", data);
		}

		void Load(string url, string html)
		{
			var m = Regex.Match(html ?? "", @"<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			var page = new Page { Url = url, Html = html, Title = m.Success ? System.Net.WebUtility.HtmlDecode(m.Groups[1].Value.Trim()) : url };
			handler.Post(() =>
			{
				History.RemoveRange(Index + 1, History.Count - Index - 1);
				History.Add(page);
				Index = History.Count - 1;
				Finished();
			});
		}

		void Finished()
		{
			if (chrome != null) chrome.OnReceivedTitle(this, Title);
			if (client != null) client.OnPageFinished(this, Url);
		}

		public bool CanGoBack() { return Index > 0; }

		public void GoBack()
		{
			if (!CanGoBack()) return;
			Index--;
			Current.Scripts.Clear();
			handler.Post(Finished);
		}

		internal IEnumerable<string> Links
		{
			get { return Regex.Matches(Current == null ? "" : Current.Html ?? "", "href\\s*=\\s*[\"']([^\"']*)[\"']").Cast<Match>().Select(m => System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)); }
		}

		/// <summary>A tapped link: resolved against the page, offered to the client, else loaded here.</summary>
		internal void FollowLink(string href)
		{
			var url = Regex.IsMatch(href, "^[A-Za-z][A-Za-z0-9+.-]*:") ? href : new System.Uri(new System.Uri(Url), href).ToString();
			if (client == null || !client.ShouldOverrideUrlLoading(this, url))
				LoadUrl(url);
		}
	}
}

namespace Android.Media
{
	/// <summary>Keeps the play position in real time; the duration is counted from the mp3's frames.</summary>
	public class MediaPlayer : Java.Lang.Object
	{
		enum State { Idle, Initialized, Prepared, Started, Paused, Stopped, Completed, End }

		State state;
		string file;
		int duration, position;
		long startedAt;

		public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length)
		{
			Require(State.Idle);
			// Only the descriptor's path is kept, and the offset and length are ignored, so
			// Prepare times the whole file, unlike Android, which plays just that range.
			file = fd.Path;
			state = State.Initialized;
		}

		public void Prepare()
		{
			Require(State.Initialized, State.Stopped);
			duration = Mp3Duration(File.ReadAllBytes(file));
			position = 0;
			state = State.Prepared;
		}

		public void Start()
		{
			Require(State.Prepared, State.Started, State.Paused, State.Completed);
			if (state == State.Completed) position = 0;
			if (state != State.Started) startedAt = Host.Now;
			state = State.Started;
		}

		public void Pause()
		{
			Require(State.Started, State.Paused, State.Completed);
			if (state == State.Started) { position = CurrentPosition; state = State.Paused; }
		}

		public void Stop()
		{
			Require(State.Prepared, State.Started, State.Paused, State.Stopped, State.Completed);
			position = 0;
			state = State.Stopped;
		}

		/// <summary>A released player allows no further call.</summary>
		public void Release()
		{
			state = State.End;
		}

		public void SeekTo(int msec)
		{
			Require(State.Prepared, State.Started, State.Paused, State.Completed);
			position = Math.Max(0, Math.Min(msec, duration));
			startedAt = Host.Now;
		}

		// Reading the position first notes a playback that has reached its end.
		public bool IsPlaying { get { return CurrentPosition >= 0 && state == State.Started; } }

		public int CurrentPosition
		{
			get
			{
				if (state != State.Started) return position;
				var p = position + (int)(Host.Now - startedAt);
				if (p < duration) return p;
				position = duration;
				state = State.Completed;
				return position;
			}
		}

		public int Duration { get { return duration; } }

		void Require(params State[] states)
		{
			if (!states.Contains(state))
				throw new InvalidOperationException("MediaPlayer: not allowed in state " + state);
		}

		static readonly int[] Kbps1 = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
		static readonly int[] Kbps2 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };
		static readonly int[] Rates = { 44100, 48000, 32000 };

		/// <summary>Walks the MPEG audio layer III frames (after any ID3v2 tag) and adds up their samples.</summary>
		static int Mp3Duration(byte[] b)
		{
			int i = 0;
			if (b.Length > 10 && b[0] == 'I' && b[1] == 'D' && b[2] == '3')
				i = 10 + (b[6] << 21 | b[7] << 14 | b[8] << 7 | b[9]);
			double ms = 0;
			while (i + 4 <= b.Length && b[i] == 0xFF && (b[i + 1] & 0xE6) == 0xE2)
			{
				int version = (b[i + 1] >> 3) & 3; // 3: MPEG-1, 2: MPEG-2, 0: MPEG-2.5
				int bitrate = (b[i + 2] >> 4), rateIndex = (b[i + 2] >> 2) & 3, padding = (b[i + 2] >> 1) & 1;
				if (bitrate == 0 || bitrate == 15 || rateIndex == 3 || version == 1) break;
				int rate = Rates[rateIndex] >> (version == 3 ? 0 : version == 2 ? 1 : 2);
				int samples = version == 3 ? 1152 : 576;
				int kbps = (version == 3 ? Kbps1 : Kbps2)[bitrate];
				ms += samples * 1000.0 / rate;
				i += samples / 8 * kbps * 1000 / rate + padding;
			}
			return (int)ms;
		}
	}
}
