using Android.Content;

namespace BRITEVEX.Android.Common.Adx
{
	/// <summary>
	/// Takes the install referrer broadcast for AdX: the referrer (campaign parameters, query form)
	/// is kept in AdX's preferences, where AdxConnect appends it to the install connection.
	/// </summary>
	public class AdxAppTracker : BroadcastReceiver
	{
		// AdxConnect.AdXPrefrencesKey and AdxConnect.InstallReferralKey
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
