/*
 * Handles the Play Store install-referrer broadcast by passing the same intent to three tracking
 * receivers in turn (AppsFlyer, AdX and Google AdWords conversion tracking), then saving the raw
 * referrer string locally. Each handoff is in its own try/catch, so if one fails the error is
 * logged and the later handoffs and the final save still run.
 */
using Android.App;
using Android.Content;
using Android.Util;
using Com.Appsflyer;
using Com.Google.Ads.Conversiontracking;
using BRITEVEX.Android.Common;
using BRITEVEX.Android.Common.Adx;

namespace BRITEVEX.Android
{
	/// <summary>
	/// Exported so the system can deliver this broadcast to the app; Name sets the fixed Java class
	/// name used for the manifest entry.
	/// </summary>
	[BroadcastReceiver(Exported = true, Name = "sm.android.InstallReferrerBroadcastReceiver")]
	[IntentFilter(new[] { "com.android.vending.INSTALL_REFERRER" })]
	public class InstallReferrerBroadcastReceiver : BroadcastReceiver
	{
		private const string TAG = "Renvatra";

		/// <summary>
		/// This is invoked on receiving install referrer broadcast.
		/// </summary>
		public override void OnReceive(Context context, Intent intent)
		{
			Log.Info(TAG, "Received install referrer broadcast.");

			try
			{
				Log.Info(TAG, "Trying to process install referrer by AppsFlyer.");

				// A new tracker instance is made for each broadcast, so no tracker state is kept
				// between broadcasts.
				var appsFlyerLib = new AppsFlyerLib();
				appsFlyerLib.OnReceive(context, intent);

				Log.Info(TAG, "Process install referrer by AppsFlyer completed.");
			}
			catch (System.Exception ex)
			{
				Log.Error(TAG, "Process install referrer by AppsFlyer failed. --> " + ex);
			}

			try
			{
				Log.Info(TAG, "Trying to process install referrer by AdX.");

				var adxAppTracker = new AdxAppTracker();
				adxAppTracker.OnReceive(context, intent);

				Log.Info(TAG, "Process install referrer by AdX completed.");
			}
			catch (System.Exception ex)
			{
				Log.Error(TAG, "Process install referrer by AdX failed. --> " + ex);
			}

			try
			{
				Log.Info(TAG, "Trying to process install referrer by Google AdWords.");

				var installReceiver = new InstallReceiver();
				installReceiver.OnReceive(context, intent);

				Log.Info(TAG, "Process install referrer by Google AdWords completed.");
			}
			catch (System.Exception ex)
			{
				Log.Error(TAG, "Process install referrer by Google AdWords failed. --> " + ex);
			}

			// Runs after all three trackers whatever their outcome, and saves only when the extras
			// hold a "referrer" key.
			if (intent.Extras != null && intent.Extras.ContainsKey("referrer"))
				InstallReferrerUtil.Save(context, intent.Extras.GetString("referrer"));
		}
	}
}
