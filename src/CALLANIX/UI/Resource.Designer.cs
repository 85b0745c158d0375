#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("CALLANIX.UI.Resource", IsApplication=true)]

namespace CALLANIX.UI {
	
	
	/// <summary>
	///  Auto-generated partial class
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
		}
		
		public partial class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Color
		{
			
			// aapt resource value: 0x7f050002
			public const int alertlayer_background = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int primary_text_light_disabled = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int primary_text_pale = 2131034116;
			
			// aapt resource value: 0x7f050001
			public const int title_color = 2131034113;
			
			// aapt resource value: 0x7f050000
			public const int titlebar_background = 2131034112;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020016
			public const int Book = 2130837526;
			
			// aapt resource value: 0x7f020000
			public const int btn_back = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int btn_back_disabled = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int btn_back_enabled = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int btn_favorite = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int btn_favorite_off = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int btn_favorite_on = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int btn_forward = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int btn_forward_disabled = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int btn_forward_enabled = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int btn_home = 2130837513;
			
			// aapt resource value: 0x7f020017
			public const int Favorite = 2130837527;
			
			// aapt resource value: 0x7f02000a
			public const int ic_launcher = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int ic_menu_dictionary = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int ic_menu_help = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int ic_menu_home = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int ic_menu_info = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int ic_menu_quiz = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int ic_menu_quiz_favorites = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int ic_menu_quiz_result = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int ic_menu_search = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int ic_menu_star = 2130837523;
			
			// aapt resource value: 0x7f020018
			public const int Info = 2130837528;
			
			// aapt resource value: 0x7f020014
			public const int rounded_corners = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int splash = 2130837525;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f09000d
			public const int dictionary = 2131296269;
			
			// aapt resource value: 0x7f090008
			public const int favorites = 2131296264;
			
			// aapt resource value: 0x7f090007
			public const int homeButton = 2131296263;
			
			// aapt resource value: 0x7f09000c
			public const int homeButtonRight = 2131296268;
			
			// aapt resource value: 0x7f090011
			public const int icon = 2131296273;
			
			// aapt resource value: 0x7f09000a
			public const int image = 2131296266;
			
			// aapt resource value: 0x7f09000f
			public const int info = 2131296271;
			
			// aapt resource value: 0x7f090004
			public const int linearLayout1 = 2131296260;
			
			// aapt resource value: 0x7f090010
			public const int list = 2131296272;
			
			// aapt resource value: 0x7f090003
			public const int listView = 2131296259;
			
			// aapt resource value: 0x7f090015
			public const int mainMenuFavorites = 2131296277;
			
			// aapt resource value: 0x7f090016
			public const int mainMenuInfo = 2131296278;
			
			// aapt resource value: 0x7f090013
			public const int mainMenuOverview = 2131296275;
			
			// aapt resource value: 0x7f090014
			public const int mainMenuSearch = 2131296276;
			
			// aapt resource value: 0x7f090012
			public const int menuHome = 2131296274;
			
			// aapt resource value: 0x7f09000e
			public const int search = 2131296270;
			
			// aapt resource value: 0x7f090006
			public const int subtitle = 2131296262;
			
			// aapt resource value: 0x7f09000b
			public const int text = 2131296267;
			
			// aapt resource value: 0x7f090005
			public const int textLayout = 2131296261;
			
			// aapt resource value: 0x7f090000
			public const int textView1 = 2131296256;
			
			// aapt resource value: 0x7f090002
			public const int title = 2131296258;
			
			// aapt resource value: 0x7f090001
			public const int titleLayout = 2131296257;
			
			// aapt resource value: 0x7f090009
			public const int webView = 2131296265;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f03000f
			public const int AboutActivity = 2130903055;
			
			// aapt resource value: 0x7f030000
			public const int Ad = 2130903040;
			
			// aapt resource value: 0x7f03000c
			public const int ChooserItem = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int ChooserItem2 = 2130903053;
			
			// aapt resource value: 0x7f03000b
			public const int GenericList = 2130903051;
			
			// aapt resource value: 0x7f030001
			public const int Home = 2130903041;
			
			// aapt resource value: 0x7f03000e
			public const int HomeItem = 2130903054;
			
			// aapt resource value: 0x7f030002
			public const int lex_list_item = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int LexList = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int LexPage = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int simple_image_list_item = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int simple_image_list_item_2 = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int simple_list_item_1 = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int simple_list_item_2 = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int WebView = 2130903049;
			
			// aapt resource value: 0x7f030010
			public const int WebViewActivity = 2130903056;
			
			// aapt resource value: 0x7f03000a
			public const int WebViewWithTitleBar = 2130903050;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			// aapt resource value: 0x7f080000
			public const int main = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int mainMenu = 2131230721;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f060000
			public const int app_name = 2131099648;
			
			// aapt resource value: 0x7f060003
			public const int AppTitle = 2131099651;
			
			// aapt resource value: 0x7f060002
			public const int delete_entry = 2131099650;
			
			// aapt resource value: 0x7f060004
			public const int favoritesItemMenuDelete = 2131099652;
			
			// aapt resource value: 0x7f060001
			public const int search_hint = 2131099649;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f070000
			public const int Barless = 2131165184;
			
			// aapt resource value: 0x7f070004
			public const int Barless_HomeButton = 2131165188;
			
			// aapt resource value: 0x7f070001
			public const int Barless_Splash = 2131165185;
			
			// aapt resource value: 0x7f070003
			public const int Barless_Title = 2131165187;
			
			// aapt resource value: 0x7f070002
			public const int Barless_TitleBar = 2131165186;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Xml
		{
			
			// aapt resource value: 0x7f040000
			public const int searchable = 2130968576;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}
	}
}
#pragma warning restore 1591
