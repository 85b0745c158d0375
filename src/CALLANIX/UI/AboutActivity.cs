/*
 * Shows the bundled info page from the app assets in the web-view screen and, after it loads,
 * writes the app version into the page element with id "version". The home button finishes this
 * screen, and the main options menu stays available.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CALLANIX;
using CALLANIX.UI;

namespace CALLANIX.UI
{
	[Activity(ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation)]
	public class AboutActivity : WebViewActivity
	{
		public override String Url
		{
			get { return "file:///android_asset/Data/Info/index.html"; }
		}

		public override int LayoutId
		{
			get { return Resource.Layout.AboutActivity; }
		}

		public override int MenuItemId
		{
			get { return Resource.Id.mainMenuInfo; }
		}
		
		public override bool FinishOnHomeButtonClicked
		{
			get { return true; }
		}
		
		public override bool ShowOptionsMenu
		{
			get { return true; }
		}
		
		protected override void OnPageFinished (String url)
		{
			base.OnPageFinished (url);
			
			// Any failure while reading package info or setting the HTML is swallowed, so the
			// page's own version text stays as it is.
			try
			{
				var packageInfo = PackageManager.GetPackageInfo (PackageName, PackageInfoFlags.MetaData);
				// With VersionName "2.1" and VersionCode 7, the element receives "Version 2.1.7".
				webView.SetInnerHtml("version", 
				                     String.Format("Version {0}.{1}", packageInfo.VersionName, packageInfo.VersionCode));
			}
			catch {}
		}
	}
}
