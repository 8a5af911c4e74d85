/*
 * Declares the Android application class under a fixed name; it sets the notification icon when
 * the runtime constructs it.
 */
using Android.App;
using BRITEVEX.Android.Galmeria;
using BRITEVEX.Android.Common;
using Resource = BRITEVEX.Android.Renvatra.Resource;

namespace BRITEVEX.Android
{
	[Application(Name = "com.telrania.App", Label = "@string/app_name", Icon = "@drawable/icon", Debuggable = false)]
	public class GoogleMainApplication : MainApplication
	{
		public GoogleMainApplication(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			// Notifications use this app's icon drawable.
			NotificationBuilder.AppIconResourceId = Resource.Drawable.icon;
		}
	}
}
