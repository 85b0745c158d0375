using System;
using Android.App;
using Android.OS;

namespace CALLANIX.UI
{
	/// <summary>
	/// Media page of an entry, opened by its "rpc:" link with the extras "title" and "src"; its
	/// player reports the play position to the page.
	/// </summary>
	[Activity(ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation)]
	public class MediaPageActivity : WebViewActivity
	{
		public override String Url
		{
			get { return DataModel.LexAssetPrefix + Intent.GetStringExtra ("src"); }
		}

		/// <summary>
		/// The entry's title stays; the page's own title is not taken.
		/// </summary>
		public override bool AutoUpdateTitle
		{
			get { return false; }
		}

		protected override void OnCreate (Bundle bundle)
		{
			EnableMediaPlayerJavaScriptEvents = true;
			base.OnCreate (bundle);
			Title = Intent.GetStringExtra ("title");
		}
	}
}
