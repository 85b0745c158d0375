/*
 * Launch screen that opens HomeActivity at once; NoHistory keeps it off the back stack.
 */
using Android.App;
using Android.OS;

namespace CALLANIX.UI
{
	[Activity(MainLauncher = true, Theme = "@style/Barless.Splash", NoHistory = true)]
	public class SplashActivity : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			StartActivity (typeof(HomeActivity));
		}
	}
}
