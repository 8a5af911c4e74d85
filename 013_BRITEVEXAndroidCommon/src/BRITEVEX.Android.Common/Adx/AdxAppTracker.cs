/*
 * Broadcast receiver that copies the "referrer" string extra of an incoming intent into private
 * shared preferences. A new value overwrites the stored one, and an intent whose extra is null or
 * empty leaves the stored value as it is.
 */
using Android.Content;

namespace BRITEVEX.Android.Common.Adx
{
	public class AdxAppTracker : BroadcastReceiver
	{
		private const string AdXPrefrencesKey = "AdXPrefrences";
		private const string InstallReferralKey = "InstallReferral";

		public override void OnReceive(Context context, Intent intent)
		{
			var referrer = intent.GetStringExtra("referrer");
			if (string.IsNullOrEmpty(referrer))
			{
				return;
			}

			using (var editor = context.GetSharedPreferences(AdXPrefrencesKey, FileCreationMode.Private).Edit())
			{
				editor.PutString(InstallReferralKey, referrer);
				editor.Commit();
			}
		}
	}
}
