/*
 * Checks the push path: a GCM receive broadcast becomes a shown notification whose tap intent
 * carries the push's fields, while an intent with another package's action raises nothing. Each
 * test first cancels all notifications, so only the ones the test raises are counted.
 */
using Android.App;
using Android.Content;
using Android.OS;
using BRITEVEX.Android.Galmeria;
using Xunit;

namespace Renvatra.Tests.Android
{
    [Collection("Android device")]
    public class GalmeriaPushTests
    {
        [Fact]
        public void GcmPushPayloadReachesTheNotificationItOpens()
        {
            var app = new Application();
            var notifications = (NotificationManager)app.GetSystemService(Context.NotificationService);
            notifications.CancelAll();

            var gcm = new Intent("com.google.android.c2dm.intent.RECEIVE")
                .PutExtra("apbcd", "4242")
                .PutExtra("push_title", "Renvatra")
                .PutExtra("push_description", "Your daily bonus is ready")
                .PutExtra("alert", "Bonus!");
            // The broadcast is only queued here; running the main looper's pending work lets the
            // receiver handle it before the assertions.
            app.SendOrderedBroadcast(gcm, null);
            Looper.MainLooper.RunPending(true);

            // The "apbcd" extra "4242" comes back twice: as the notification id 4242 and as the
            // long messageId extra 4242L on the intent the notification opens.
            Assert.True(notifications.Active.TryGetValue(4242, out var shown));
            var opens = shown.ContentIntentTarget;
            Assert.Equal(4242L, opens.GetLongExtra("messageId", 0));
            Assert.True(opens.GetBooleanExtra("hasMessage", false));
            Assert.Equal("Your daily bonus is ready", opens.GetStringExtra("push_description"));
            Assert.Contains("Your daily bonus is ready", shown.ContentView.Texts.Values);
        }

        [Fact]
        public void PushOfAnotherPackageIsIgnored()
        {
            var app = new Application();
            var notifications = (NotificationManager)app.GetSystemService(Context.NotificationService);
            notifications.CancelAll();

            // The receiver is called directly with an action of another package, so the
            // notification manager must stay empty.
            new PushInBackgroundBroadcastReceiver().OnReceive(app, new Intent("other.app.intent.PUSH_RECEIVED").PutExtra("apbcd", "7"));

            Assert.Empty(notifications.Active);
        }
    }
}
