/*
 * Runs as an Android IntentService that turns an intent's extras into a message and posts it as a
 * status-bar notification with a custom layout. Nothing is shown if the extras are missing, the
 * message cannot be built, or "enabled" in the private "notifications" preferences is not true.
 * Tapping the notification opens the class named by NotificationConstants, passing the message
 * data and an OPENED_FROM_NTF marker.
 */
using Android.App;
using Android.Content;
using Android.Util;
using Android.Widget;
using BRITEVEX.Shared.Notifications;

namespace BRITEVEX.Android.Common.Notifications
{
    [Service(Name = "sm.android.common.notifications.ReminderService")]
    public class ReminderService : IntentService
    {
        public ReminderService() : base("ReminderService")
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            if (intent.Extras == null)
                return;

            var message = intent.Extras.ToNotificationMessage();
            if (message == null)
                return;

            Context context = ApplicationContext;
            var preferences = context.GetSharedPreferences("notifications", FileCreationMode.Private);
            // The default of false keeps notifications off until something stores true under
            // "enabled".
            if (!preferences.GetBoolean("enabled", false))
            {
                Log.Debug("Renvatra", "notifications disabled, returning");
                return;
            }

            Intent notificationIntent = new Intent();

            // show the app from push notification
            notificationIntent.SetClassName(context, NotificationConstants.GetNotificationIntentClass(context));

            // pass data
            notificationIntent.PutExtras(message.ToBundle());

            // indicate this intent is from tap of push notification
            notificationIntent.PutExtra("OPENED_FROM_NTF", true);

            // These resources are looked up by name at run time, so the icon, the
            // custom_notification layout and its title and message ids must exist in the app
            // package under exactly these names.
            int iconResource = context.Resources.GetIdentifier("icon", "drawable", context.PackageName);

            // Instantiate the local notification
            Notification localNotification = new Notification(iconResource, message.Title)
            {
                Flags = NotificationFlags.AutoCancel,
                Defaults = NotificationDefaults.Sound | NotificationDefaults.Vibrate
            };

            // Request code 0 with CancelCurrent replaces any earlier pending intent made here, so
            // a tap delivers the extras of the latest message.
            PendingIntent contentIntent = PendingIntent.GetActivity(context, 0, notificationIntent, PendingIntentFlags.CancelCurrent);

            localNotification.SetLatestEventInfo(context, message.Title, message.Message, contentIntent);


            //Add notification View to the system
            RemoteViews NotificationView = new RemoteViews(context.PackageName, context.Resources.GetIdentifier("custom_notification", "layout", context.PackageName));

            // update view content
            NotificationView.SetTextViewText(context.Resources.GetIdentifier("title", "id", context.PackageName), message.Title);

            //now set the message
            NotificationView.SetTextViewText(context.Resources.GetIdentifier("message", "id", context.PackageName), message.Message);

            // set custom view so it matches with the other local notifications
            localNotification.ContentView = NotificationView;

            var notificationManager = (NotificationManager) context.GetSystemService(Context.NotificationService);
            // The fixed id 1 makes each new reminder replace the previous one instead of stacking.
            // AutoCancel removes it once tapped.
            notificationManager.Notify(1, localNotification);
        }
    }
}
