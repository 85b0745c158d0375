/*
 * WebView with helpers for pages bundled as app assets and for running JavaScript in the loaded
 * page through "javascript:" URLs. Asset URLs are recognized by the "/android_asset/" path prefix,
 * which GetPathFromAssetUrl strips to get a name the asset manager can open.
 */
using System;
using System.IO;
using Android.Webkit;
using Android.Content;
using Android.Util;
using Android.Media;
using Android.Net;

namespace Garrivel
{
	public class GarrivelWebView : WebView
	{
		private const String AssetPathPrefix = "/android_asset/";
		
		public GarrivelWebView (Context context, IAttributeSet attrs) 
			: base (context, attrs)
		{ }

		public GarrivelWebView (Context context, IAttributeSet attrs, int defStyle) 
			: base (context, attrs, defStyle)
		{ }
		
		public void LoadAsset(String url)
		{
			var uri = Android.Net.Uri.Parse(url);
			if(String.IsNullOrEmpty(uri.Fragment) && String.IsNullOrEmpty(uri.Query))
			{
				LoadUrl (url);
				return;
			}
			
			String filename = null;
			
			var path = uri.Path;
			if(path != null && path.StartsWith(AssetPathPrefix))
			{
				filename = path.Substring (AssetPathPrefix.Length);
			}
			else
				return;
			
			using(var stream = Context.Assets.Open (filename))
			using(var reader = new StreamReader(stream))
			{
				var data = reader.ReadToEnd ();
				var builder = uri.BuildUpon ();
				builder.AppendQueryParameter ("stamp", Environment.TickCount.ToString());
				uri = builder.Build();
				
				LoadDataWithBaseURL(uri.ToString(), data, "text/html", "utf-8", null);
			}
		}
		
		public void SetInnerHtml(String id, String text)
		{
			// A null, empty or whitespace id makes no call at all.
			if(String.IsNullOrWhiteSpace (id))
				return;
			
			// id and text are placed inside single-quoted JavaScript strings, so both are escaped.
			LoadUrl (String.Format ("javascript:(function(){{var elem = document.getElementById('{0}'); if (elem) elem.innerHTML = '{1}';}})();", EscapeJs (id), EscapeJs (text)));
		}

		static String EscapeJs(String value)
		{
			// Backslashes are replaced first, so the backslashes added for quotes and line breaks
			// are not doubled; null becomes an empty string.
			return (value ?? String.Empty).Replace ("\\", "\\\\").Replace ("'", "\\'").Replace ("\r", "\\r").Replace ("\n", "\\n")
				.Replace ("\u2028", "\\u2028").Replace ("\u2029", "\\u2029");
		}

		public void ExecuteJavascript (String text)
		{
			// The text is sent as a "javascript:" URL, and a semicolon is appended after it.
			LoadUrl (String.Format ("javascript:{0};", text));
		}

		public static String GetPathFromAssetUrl(String url)
		{
			var uri = Android.Net.Uri.Parse(url);
			var path = uri.Path ?? String.Empty;
			if(path.StartsWith(AssetPathPrefix))
				return path.Substring (AssetPathPrefix.Length);
			
			return null;
		}
	}
}
