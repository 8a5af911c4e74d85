/*
 * Landscape launcher activity. OnCreate starts crash reporting before the base activity setup and
 * then creates an orientation lock observer. SetupOptions fixes the display mode so that the
 * longer screen side is the width. CreateBootstrapper supplies the platform bootstrapper. For an
 * intent flagged as opened from a notification, OnHandleIntent logs the push and asks the resolved
 * IGalmeriaService to show the pending rich message.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Autofac;
using Evtero.Android;
using Evtero.Graphics;
using BRITEVEX.Android.Common;
using BRITEVEX.Shared.Notifications;
using ScreenOrientation = Android.Content.PM.ScreenOrientation;

namespace BRITEVEX.Android
{
	/// <summary>
	/// Under SingleTask launch mode, a relaunch reuses the running instance. The listed
	/// configuration changes are handled in place, without recreating the activity.
	/// </summary>
	[Activity(Label = "@string/app_name", Icon = "@drawable/icon", MainLauncher = true, LaunchMode = LaunchMode.SingleTask,
		ScreenOrientation = ScreenOrientation.SensorLandscape,
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
	public class GoogleMainActivity : MainActivity
	{
		private OrientationLockObserver _orientationLockObserver;

		protected override void OnCreate(Bundle bundle)
		{
			// Started before base.OnCreate so that crashes during base setup are reported. The
			// identifier comes from the application's manifest metadata.
			AndroidCrashHandler.Initialize(this, PackageManager.GetApplicationInfo(PackageName, PackageInfoFlags.MetaData).MetaData.GetString("net.hockeyapp.android.appIdentifier"));
			base.OnCreate(bundle);
			_orientationLockObserver = new OrientationLockObserver(new Handler(), this);
		}

		public override void SetupOptions(AndroidInitOptions options)
		{
			var size = Platform.DefaultGraphicsAdapter.ScreenSize;
			// Example: a 1080x1920 screen gives a 1920x1080 mode, so the width is always the
			// longer side whatever the current orientation.
			options.DisplayMode = new DisplayMode(Math.Max(size.Width, size.Height), Math.Min(size.Width, size.Height), Evtero.Graphics.ScreenOrientation.LandscapeSensor, 8);
		}

		protected override AndroidBootstrapperBase CreateBootstrapper()
		{
			return new GoogleBootstrapper(this);
		}

		protected override void OnHandleIntent(Intent intent)
		{
			// Only intents carrying a true notification flag are handled; a missing extra reads as
			// false.
			if (intent == null || !intent.GetBooleanExtra("OPENED_FROM_NOTIFICATION", false))
			{
				return;
			}

			Log.Info(string.Format("Opened from push #{0}, hasMessage = {1}", intent.GetLongExtra("messageId", 0), intent.GetBooleanExtra("hasMessage", false)));

			if (intent.GetBooleanExtra("hasMessage", false))
			{
				// Relies on the bootstrapper container having registered IGalmeriaService before
				// the intent arrives.
				Bootstrapper.Container.Resolve<IGalmeriaService>().ShowPendingRichMessage();
			}
		}
	}
}
