/*
 * Shows one lexicon page from the app's assets in a web view and lets the user mark it as a
 * favorite. The page Src comes from the intent data, as sent by a search suggestion, or otherwise
 * from the "src" extra sent by the list; with neither, the activity finishes. OnPageFinished maps
 * the loaded URL back to an entry, then sets the title and shows the favorite checkbox in the
 * matching state. Page requests open MediaPageActivity for that entry, and the checkbox writes to
 * DataModel.Favorites only while an entry is known.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Android.Runtime;
using Garrivel;

namespace CALLANIX.UI
{
	/// <summary>
	/// This fixed name matches the default_searchable value in LexListActivity, so searches started
	/// there arrive here.
	/// </summary>
	[Activity(Name="callanix.ui.LexPageActivity", Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation)]
	[MetaData("android.app.searchable", Resource = "@xml/searchable")]
	[IntentFilter(new string[] { "android.intent.action.SEARCH" })]
	public class LexPageActivity : WebViewActivity
	{
		LexEntry currentEntry;
		CheckBox favCheckBox;

		public LexPageActivity() : base() { }
		public override int LayoutId { get { return Resource.Layout.LexPage; } }
		public override bool ShowOptionsMenu { get { return true; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			string src;
			
			// Intent data takes precedence, so a chosen search suggestion wins over any "src"
			// extra.
			if (!String.IsNullOrEmpty(Intent.DataString))
				src = Intent.DataString;
			else
				src = Intent.GetStringExtra("src");

			if (src == null)
			{
				Finish();
				return;
			}

			favCheckBox = FindViewById<CheckBox>(Resource.Id.favorites);
			favCheckBox.CheckedChange += OnFavCheckBoxCheckedChange;
			// The Src is relative to the lex asset folder.
			webView.LoadUrl(DataModel.LexAssetPrefix + src);
		}

		#region Events Handlers
		
		void OnFavCheckBoxCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			// currentEntry stays null until a finished page resolves to an entry.
			if (currentEntry == null) return;
			
			if (e.IsChecked)
				DataModel.Favorites.Add(currentEntry);
			else
				DataModel.Favorites.Remove(currentEntry);
		}
		
		#endregion

		#region Base methods

		protected override void OnHomeButtonClicked()
		{
			Finish();
		}

		protected override void OnPageFinished(string url)
		{
			// The prefix is stripped so that the URL becomes the Src key the data sources index.
			if (url.StartsWith(DataModel.LexAssetPrefix))
				url = url.Replace(DataModel.LexAssetPrefix, string.Empty);

			// Every registered source is searched, not just the current one.
			currentEntry = DataModel.DataSources.FindBySrc(url);
			
			if (currentEntry != null)
			{
				Title = currentEntry.Title.ToUpperFirst();
				favCheckBox.Visibility = Android.Views.ViewStates.Visible;
				// Assigning Checked can fire the handler with currentEntry already set. Because
				// the value mirrors IsFavorite, Add then finds a duplicate and returns, or Remove
				// finds no match.
				favCheckBox.Checked = DataModel.Favorites.IsFavorite(currentEntry);
			}
			else
				favCheckBox.Visibility = Android.Views.ViewStates.Invisible;
		}

		protected override void OnRpcRequest(string command, System.Collections.Generic.IDictionary<string, string> args)
		{
			if (currentEntry != null)
			{
				// The request command becomes the media page's "src", and the entry title becomes
				// its title.
				StartMediaPageActivity(currentEntry.Title, command);
			}
			else
				base.OnRpcRequest(command, args);
		}
		#endregion

		#region Starting additional Pages
		
		void StartMediaPageActivity(string title, string src)
		{
			var intent = new Intent(this, typeof(MediaPageActivity));
			intent.PutExtra("title", title);
			intent.PutExtra("src", src);
			StartActivity(intent);
		}
		
		#endregion
	}
}
