/*
 * Base screen that hosts a GarrivelWebView and routes its link clicks. "rpc:" URLs become
 * commands, asset ".mp3" links start audio, other asset links go to OnAssetRequest, and non-file
 * URLs either load in place or go to another app. Subclasses customize it through the virtual
 * properties and the On*Request hooks. Audio plays through one MediaPlayer, controlled by a
 * MediaController that calls back into this activity's IMediaPlayerControl members. An optional
 * AndroidTimer pushes the playback position into the page's JavaScript. Pausing stops both the
 * player and the timer; restarting prepares the player again and restarts the timer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using Garrivel;
using Android.Widget;
using Android.Views;
using Android.Util;
using Android.Media;
using Android.Net;

namespace CALLANIX.UI
{
	[Activity(ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation)]
	public class WebViewActivity : BaseActivity, MediaController.IMediaPlayerControl
	{
		/// <summary>
		/// Protected so subclasses can script the page after it loads, as AboutActivity does with
		/// SetInnerHtml.
		/// </summary>
		protected GarrivelWebView webView;
		private MediaController mediaController;
		private MediaPlayer mediaPlayer;
		/// <summary>
		/// Created only if EnableMediaPlayerJavaScriptEvents is true when a player is set up;
		/// otherwise it stays null.
		/// </summary>
		private AndroidTimer mediaPlayerTimer;
		
		/// <summary>
		/// Used only when the intent has no "Url" extra; a null or empty value means nothing is
		/// loaded.
		/// </summary>
		public virtual String Url
		{
			get { return null; }
		}
		
		public virtual int LayoutId
		{
			get { return Resource.Layout.WebViewActivity; }
		}

		public virtual bool ShowOptionsMenu
		{
			get { return false; }
		}
		
		public virtual bool SelectionEnabled
		{
			get { return false; }
		}

		public virtual bool AutoUpdateTitle
		{
			get { return true; }
		}

		/// <summary>
		/// Read only in SetupPlayerEvents, so it must be set before a player is created for the
		/// position updates to start.
		/// </summary>
		public bool EnableMediaPlayerJavaScriptEvents
		{
			get;
			set;
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			SetContentView (LayoutId);
			
			webView = FindViewById<GarrivelWebView>(Resource.Id.webView);
			webView.SetWebChromeClient(new GarrivelWebChromeClient (this));
			webView.SetWebViewClient(new GarrivelWebViewClient(this));
			webView.ScrollBarStyle = ScrollbarStyles.InsideOverlay;
			webView.Settings.JavaScriptEnabled = true;
			// The touch handler toggles the media controls on a short tap and leaves every other
			// touch unhandled, so scrolling still works.
			webView.Touch += OnWebViewTouch;
			
			if(!SelectionEnabled)
			{
				// Consuming long clicks and turning off long-clickability keeps text selection
				// from starting.
				webView.LongClick += (object o, Android.Views.View.LongClickEventArgs e) => e.Handled = true;
				webView.LongClickable = false;
			}

			// A "Url" intent extra takes precedence over the Url property.
			var uri = Intent.GetStringExtra ("Url") ?? Url;
			if(!String.IsNullOrEmpty(uri))
			{
				webView.LoadUrl(uri);
			}
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			if(ShowOptionsMenu)
				return base.OnCreateOptionsMenu(menu);
			
			// Returning true without calling the base leaves the menu empty, because the main menu
			// is inflated only by the base class.
			return true;
		}

		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			// Back first walks the web view's own history and leaves the screen only when there is
			// no earlier page.
			if(keyCode == Keycode.Back && webView.CanGoBack())
			{
				webView.GoBack();
				return true;
			}
			
			return base.OnKeyDown(keyCode, e);
		}
		
		/// <summary>
		/// Holds the activity so that page events reach its virtual hooks.
		/// </summary>
		private class GarrivelWebViewClient : WebViewClient
		{
			private WebViewActivity context;
			
			public GarrivelWebViewClient(WebViewActivity context)
			{
				this.context = context;
			}
			
			public override void OnPageFinished (WebView view, string url)
			{
				base.OnPageFinished (view, url);
				context.OnPageFinished(url);
			}

			public override bool ShouldOverrideUrlLoading (WebView view, string url)
			{
				// Returning true marks the URL as handled, so the web view does not navigate to
				// it.
				if(url.StartsWith("rpc:"))
				{
					context.OnRpcRequest(url);
					return true;
				}
				
				// A file URL outside /android_asset/ yields a null name and falls through to
				// default loading, as does a non-mp3 asset that OnAssetRequest declines.
				if(url.StartsWith("file:"))
				{
					var fileName = GarrivelWebView.GetPathFromAssetUrl(url);
					if(fileName != null)
					{
						if(fileName.EndsWith(".mp3"))
						{
							context.OnMediaRequest(fileName);
							return true;
						}
						else if(context.OnAssetRequest(fileName))
						{
							return true;
						}
					}
				}
				else if(context.OnExternalRequest(url))
				{
					// A subclass that claims an external URL leaves it to the base client's
					// default decision, so it loads in the web view.
					return base.ShouldOverrideUrlLoading (view, url);
				}
				else
				{
					// By default every non-file URL is handed to another app through an
					// ACTION_VIEW intent, and the web view stays on its page.
					var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
					context.StartActivity(intent);
					return true;
				}
				
				return base.ShouldOverrideUrlLoading (view, url);
			}
		}
		
		private class GarrivelWebChromeClient : WebChromeClient
		{
			private WebViewActivity context;
			
			public GarrivelWebChromeClient(WebViewActivity context)
			{
				this.context = context;
			}
			
			public override void OnReceivedTitle (WebView view, string title)
			{
				base.OnReceivedTitle (view, title);
				if(context.AutoUpdateTitle)
				{
					// A null title becomes empty so the title view never receives null.
					context.Title = title ?? String.Empty;
				}
			}
		}
		
		/// <summary>
		/// Stopping puts the player in the stopped state, which OnRestart reverses with Prepare
		/// before playback can resume; OnRestart also starts the timer again.
		/// </summary>
		protected override void OnPause ()
		{
			base.OnPause ();
			if(mediaPlayer != null)
				mediaPlayer.Stop ();
			if (mediaPlayerTimer != null)
				mediaPlayerTimer.Stop ();
		}
		
		protected override void OnRestart ()
		{
			base.OnRestart ();
			// After Stop, the player must be prepared again before it can start; it is not
			// restarted here, so playback resumes only through the controls.
			if(mediaPlayer != null)
				mediaPlayer.Prepare ();
			if (mediaPlayerTimer != null)
				mediaPlayerTimer.Start ();
		}
		
		/// <summary>
		/// Subclasses that override this must call the base method to keep the title update, as
		/// AboutActivity does.
		/// </summary>
		protected virtual void OnPageFinished(String url)
		{
			if(AutoUpdateTitle)
			{
				Title = webView.Title ?? String.Empty;
			}
		}
		
		protected virtual void OnRpcRequest(String url)
		{
			// The URL's path becomes the command, and its query string becomes the arguments.
			var uri = new System.Uri(url);
			OnRpcRequest(uri.AbsolutePath, uri.Query);
		}

		protected virtual void OnRpcRequest(String command, String args)
		{
			// With no arguments, the command still runs, with an empty dictionary.
			if(String.IsNullOrWhiteSpace(args))
			{
				OnRpcRequest(command, new Dictionary<string, string>());
				return;
			}
			
			var dict = new Dictionary<string, string>();
			if(args.StartsWith("?"))
				args = args.Substring(1);
			// Example: "?url=a&n=2" gives {url: a, n: 2}; pairs that do not split into exactly two
			// parts, such as "a" or "a=b=c", are dropped, and a repeated key keeps its last value.
			var parts = args.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
			foreach(var part in parts)
			{
				var pair = part.Split (new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
				if(pair.Length == 2)
					dict[pair[0]] = pair[1];
			}
			OnRpcRequest(command, dict);
		}

		protected virtual void OnRpcRequest(String command, IDictionary<String, String> args)
		{
			
			// Only "play" is handled, and it needs a "url" argument, because the dictionary
			// indexer throws when that key is missing.
			if(command == "play")
			{
				var fileName = GarrivelWebView.GetPathFromAssetUrl(args["url"]);
				if(fileName != null)
				{
					CreatePlayer(fileName);
				}
			}
		}
		
		/// <summary>
		/// Returning false lets the web view load the asset itself; a subclass returns true after
		/// handling it.
		/// </summary>
		protected virtual bool OnAssetRequest(String fileName)
		{
			return false;
		}

		/// <summary>
		/// Returning false sends the URL to another app; returning true lets the web view load it.
		/// </summary>
		protected virtual bool OnExternalRequest(String url)
		{
			return false;
		}
		
		protected virtual void OnWebViewTouch (object sender, View.TouchEventArgs e)
		{
			e.Handled = false;
			
			if(mediaController == null)
				return;
			
			// A tap is a Down and an Up less than 10 pixels apart on both axes: Down at (100,200)
			// and Up at (105,208) toggles the controls, while Up at (115,200) does not.
			switch(e.Event.Action)
			{
				case MotionEventActions.Down:
					lastX = e.Event.GetX ();
					lastY = e.Event.GetY ();
					break;
				case MotionEventActions.Up:
					if(Math.Abs (lastX - e.Event.GetX()) < 10 && Math.Abs (lastY - e.Event.GetY()) < 10)
					{
						if(mediaController.IsShowing)
							mediaController.Hide ();
						else
							mediaController.Show ();
						e.Handled = true;
					}
					break;
			}
		}
		
		protected virtual void OnMediaRequest(String fileName)
		{	
			CreatePlayer(fileName);
		}
		
		private void CreatePlayer(String fileName)
		{
			// The controller is created once and then reused for every file.
			if(mediaController == null)
			{
				mediaController = new MediaController(this);
				mediaController.SetAnchorView(webView);
			}
			
			if(mediaPlayer != null)
				mediaPlayer.Stop ();
			if(mediaPlayerTimer != null)
				mediaPlayerTimer.Stop ();
			
			try
			{
				// The old player is released and replaced only after the new asset opens, so a
				// failed open leaves the old, already stopped player in place.
				var fd = Assets.OpenFd(fileName);
				
				if(mediaPlayer != null)
					mediaPlayer.Release ();
				mediaPlayer = new MediaPlayer ();
				// The descriptor's offset and length select this file inside the app package, and
				// the descriptor is closed right after SetDataSource.
				mediaPlayer.SetDataSource(fd.FileDescriptor, fd.StartOffset, fd.Length);
				fd.Close ();
				mediaPlayer.Prepare ();
				// The activity itself is the control the MediaController drives, so its
				// IMediaPlayerControl members act on the current mediaPlayer; Show(0) keeps the
				// controls visible until they are hidden.
				mediaController.SetMediaPlayer(this);
				mediaController.Show(0);
				
				SetupPlayerEvents ();
			}
			catch(Exception e)
			{
				// A failed open is only logged; the previous player has already been stopped by
				// then, and is released only when a new file opens.
				System.Console.WriteLine ("Could not open {0} due to {1}", fileName, e.GetType());
			}
		}
		
		private void SetupPlayerEvents()
		{
			if(EnableMediaPlayerJavaScriptEvents)
			{
				// last is captured by the timer callback, so the page is called only when the
				// position changed since the previous tick; while playback is paused, no calls are
				// made.
				var last = -1;
				mediaPlayerTimer = new AndroidTimer (250, 
					() => 
					{
						var current = mediaPlayer.CurrentPosition;
						if(last != current)
						{
							last = current;
							// The invariant culture keeps the number free of locale formatting
							// inside the JavaScript call.
							webView.ExecuteJavascript (String.Format(CultureInfo.InvariantCulture, "Player_SetCurrentTime({0});", current));
						}
					});
				mediaPlayerTimer.Start ();
			}
		}
		
		bool MediaController.IMediaPlayerControl.CanPause ()
		{
			return true;
		}

		bool MediaController.IMediaPlayerControl.CanSeekBackward ()
		{
			return true;
		}

		bool MediaController.IMediaPlayerControl.CanSeekForward ()
		{
			return true;
		}

		/// <summary>
		/// Reported as fully buffered, since the audio comes from a local asset.
		/// </summary>
		int MediaController.IMediaPlayerControl.BufferPercentage
		{
			get { return 100; }
		}

		int MediaController.IMediaPlayerControl.CurrentPosition
		{
			get { return mediaPlayer.CurrentPosition; }
		}

		int MediaController.IMediaPlayerControl.Duration
		{
			get { return mediaPlayer.Duration; }
		}

		bool MediaController.IMediaPlayerControl.IsPlaying
		{
			get { return mediaPlayer.IsPlaying; }
		}

		void MediaController.IMediaPlayerControl.Pause ()
		{
			mediaPlayer.Pause ();
		}

		void MediaController.IMediaPlayerControl.SeekTo (int pos)
		{
			mediaPlayer.SeekTo (pos);
		}

		void MediaController.IMediaPlayerControl.Start ()
		{
			mediaPlayer.Start ();
		}
		
		/// <summary>
		/// Hold the position of the latest Down event, which the Up event compares against for the
		/// tap test.
		/// </summary>
		private float lastX;
		private float lastY;
	}
}
