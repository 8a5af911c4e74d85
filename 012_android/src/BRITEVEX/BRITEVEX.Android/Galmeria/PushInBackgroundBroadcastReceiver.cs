/*
 * Receives the ordered push broadcast sent by PlayIntentService, at filter priority 1, and hands
 * its extras to GalmeriaPush.Process to show the notification.
 */
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.Widget;
using BRITEVEX.Android.Common.Notifications;

namespace BRITEVEX.Android.Galmeria
{
    [BroadcastReceiver(Name="sm.android.galmeria.PushInBackgroundBroadcastReceiver", Exported=false)]
    [IntentFilter(new[] { "@PACKAGE_NAME@.intent.PUSH_RECEIVED" }, Priority=1)]
    public class PushInBackgroundBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // Intents with another action, or without extras, are ignored.
            if (intent.Action != NotificationConstants.GetIntentPushMessage(context) || intent.Extras == null)
            {
                return;
            }
            GalmeriaPush.Process(context.ApplicationContext, intent.Extras);
        }

        // Calls to this method are compiled in only when DEV_BUILD is defined.
        [Conditional("DEV_BUILD")]
        void ShowAlert(Context context, string message)
        {
            Toast.MakeText(context, message, ToastLength.Short).Show();
        }
    }
}
