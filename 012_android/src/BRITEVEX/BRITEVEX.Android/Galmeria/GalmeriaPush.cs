/*
 * Turns an incoming push payload Bundle into a shown notification. Process stores the context,
 * reads the target activity and the IsAirVersion flag from the "galmeria_pref" preferences, and
 * stops early when GalmeriaManager.PushEnabled_V3 is false. CreateNotification builds a
 * NotificationDescripton from the bundle keys. SendNotification wraps it in an Intent aimed at the
 * chosen activity and passes it to NotificationBuilder.SendCustomNotification or to the library's
 * plain Push NotificationBuilder. Exceptions thrown during processing are logged and swallowed, so
 * a bad payload drops the notification rather than escaping to the caller.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Util;
using Com.Galmeria;
using JSONObject = Org.Json.JSONObject;
using Utils = Com.Galmeria.Utils;
using Push = Com.Galmeria.Push;

namespace BRITEVEX.Android.Galmeria
{
    public static class GalmeriaPush
    {
        public static void Process(Context context, Bundle extras)
        {
            // Set first because NotificationBuilder.SendCustomNotification reads the context back
            // through GalmeriaManager.GetmContext.
            GalmeriaManager.SetmContext(context);
            try
            {
                Utils.Utils.Debug("onHandleMessageIntent Extra Bundle : " + extras);
                var settings = context.GetSharedPreferences("galmeria_pref", FileCreationMode.Private);
                var mSetAppSdkKey = settings.GetString("mSetAppSDKKey", null);
                var b = settings.GetString("mSetAppDefaultActivityClass", null);
                // When mPushOpenActivity is unset, the default activity class read just above is
                // used as the activity that a tap opens.
                var mPushOpenActivityClass = settings.GetString("mPushOpenActivity", b);
                // Stored on GalmeriaManager so that NotificationBuilder can pick the fixed
                // galmeriasound resource for this variant.
                GalmeriaManager.IsAirVersion = settings.GetBoolean("isAirVersion", false);
                Log.Info("mSetAppSDKKey", mSetAppSdkKey);
                if (!GalmeriaManager.PushEnabled_V3)
                {
                    Utils.Utils.Debug("PushEnabled_V3 = false, returning");
                    return;
                }
                var notification = CreateNotification(context, extras);
                SendNotification(context, notification, extras, mPushOpenActivityClass);
            }
            catch (Exception e)
            {
                Utils.Utils.Error("Galmeria GCM onMessage Exception : " + e);
                Utils.Utils.Debug(e.ToString());
            }
        }

        /// <summary>
        /// Plain data carried from CreateNotification to SendNotification; MessageId later serves
        /// as the Android notification id and the PendingIntent request code.
        /// </summary>
        public class NotificationDescripton
        {
            public string Alert;
            public string Sound;
            public long MessageId;
            public bool HasMessage;
            public bool IsRichMessage;
            public string Title;
            public string Description;
        }

        private static NotificationDescripton CreateNotification(Context context, Bundle extras)
        {
            // When soundEnabled is false, Sound is the empty string rather than null; when it is
            // true, Sound is whatever the sound key holds, which may be null.
            bool soundEnable = GalmeriaManager.GetSharedPreferences(context).GetBoolean("soundEnabled", true);
            var notification = new NotificationDescripton
            {
                Alert = extras.GetString("alert"),
                Sound = soundEnable ? extras.GetString("sound") : string.Empty
            };

            // For apbcd, HasMessage is set even when the id fails to parse, but IsRichMessage only
            // when it parses; for apbcd "123", MessageId becomes 123.
            if (extras.ContainsKey("apbcd"))
            {
                var msgId = extras.GetString("apbcd");
                if (long.TryParse(msgId, out notification.MessageId))
                {
                    notification.IsRichMessage = true;
                    Utils.Utils.Log("MessageID:" + msgId + " isRichMsg=" + notification.IsRichMessage);
                }
                else
                {
                    Utils.Utils.Error("onHandleMessageIntent error: cannot parse message id=" + msgId);
                }
                
                notification.HasMessage = true;
            }
            else if (extras.ContainsKey("p"))
            {
                // The p branch saves the raw value under p_from_killed and leaves HasMessage and
                // IsRichMessage false.
                var msgId = extras.GetString("p");
                GalmeriaManager.SetConfiguration("p_from_killed", msgId);
                if (!long.TryParse(msgId, out notification.MessageId))
                {
                    Utils.Utils.Error("onHandleMessageIntent error: cannot parse message p= " + msgId);
                }
            }

            // If there is no message Id in the bundle, we are going to generate a random one (for android display mechanism)
            if (notification.MessageId == 0)
            {
                // A failed parse leaves MessageId at 0, so it also ends up here; Random.Next
                // returns a non-negative int, which survives the later int casts.
                notification.MessageId = new Random().Next();
            }

            //DESCRIPTION
            if (extras.ContainsKey("push_description"))
            {
                notification.Description = extras.GetString("push_description");
                // Description stays null when push_description is absent; otherwise
                // CheckForDynamicText may rewrite the raw text.
                notification.Description = Utils.Utils.CheckForDynamicText(notification.Description);
            }

            //COLLAPSE_KEY - all messages on the server with the same collapse_key value become just one message !!!!!!!!
            if (extras.ContainsKey("collapse_key") && extras.GetString("collapse_key").Equals("do_not_collapse", StringComparison.InvariantCultureIgnoreCase))
            {
                // Only a warning is logged here; the message id still comes from the apbcd or p
                // handling above.
                Utils.Utils.Warn("field collapse_key does not contain messageId, SDK will extract it from payload  -p/apbcd- field");
            }

            //push_title is from Galmeria CMS ! it will be used instead app name
            notification.Title = extras.ContainsKey("push_title") ? extras.GetString("push_title") : GalmeriaManager.AppName;
            Utils.Utils.Debug("title :" + notification.Title);

            return notification;
        }

        /// <summary>
        /// Builds the apx_rp JSON that SendCustomNotification parses: Subject with text and size
        /// 20, Desc with text only, and noLines 2; no background or icon keys are written.
        /// </summary>
        private static string CreateJsonMessage(string title, string text)
        {
            var jsonBuilder = new JSONObject();

            var subject = new JSONObject();
            var desc = new JSONObject();

            subject.Put("text", title);
            subject.Put("size", 20);

            
            desc.Put("text", text);

            jsonBuilder.Put("Subject", subject);
            jsonBuilder.Put("Desc", desc);

            jsonBuilder.Put("noLines", 2);

            return jsonBuilder.ToString();
        }

        /// <summary>
        /// create the notification
        /// </summary>
        private static void SendNotification(Context context, NotificationDescripton notification, Bundle extras, string mPushOpenActivityClass)
        {
            Intent notificationIntent = new Intent();
            string openActivity = mPushOpenActivityClass;

            var editor = GalmeriaManager.GetSharedPreferences(context);
            bool inboxEnabled = editor.GetBoolean("inboxEnabled", false);

            bool isCustomInboxEnabled = GalmeriaService.IsCustomInboxEnabled;
            // The fromCustomInbox extra is added only for rich messages when inboxEnabled is true
            // in preferences.
            if (notification.IsRichMessage)
            {
                if (inboxEnabled)
                {
                    notificationIntent.PutExtra("fromCustomInbox", isCustomInboxEnabled);
                }
            }

            notificationIntent.SetClassName(context, openActivity);
            // ClearTop with SingleTop reuses an existing instance of the target activity instead
            // of stacking another, and NewTask allows starting it from a non-activity context.
            notificationIntent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop | ActivityFlags.NewTask);
            // The full payload rides on the intent; SendCustomNotification reads apx_rp and
            // messageId back from intent.Extras.
            notificationIntent.PutExtras(extras);
            notificationIntent.PutExtra("messageId", notification.MessageId);
            notificationIntent.PutExtra("hasMessage", notification.HasMessage);

            Utils.Utils.Log("GCM: got new message:" + notification.MessageId + ", message=" + notification.Alert);
            Utils.Utils.Log("GCM: notification class name:" + openActivity);
            Utils.Utils.Log("GCM: has message ? value = " + notification.HasMessage);
            
            // A payload that already carries apx_rp is rendered with the custom layout on any SDK
            // level, with no layout suffix.
            var hasTrackingString = extras.ContainsKey("apx_rp");

            if (hasTrackingString)
            {
                NotificationBuilder.SendCustomNotification(notification.MessageId, notification.Title, notification.Description, notification.Alert, notification.Sound, notificationIntent, String.Empty);
            }
            else
            {

                // API 16 is Jelly Bean; devices below it only get the plain library notification.
                if ((int)Build.VERSION.SdkInt >= 16)
                {
                    Utils.Utils.Debug("Android Version JELLY_BEAN or Above , but below Lollipop");
                    try
                    {
                        // Builds an apx_rp payload from the app name and the description, so the
                        // custom layout has content to show.
                        notificationIntent.PutExtra("apx_rp", CreateJsonMessage(GalmeriaManager.AppName, notification.Description)); //always show push with description (custom push always simple)

                        // API 21 and above use the resources with the _white suffix, for example
                        // custom_push_white instead of custom_push.
                        string suffix = (int)Build.VERSION.SdkInt >= 21 ? "_white" : String.Empty;



                        NotificationBuilder.SendCustomNotification(notification.MessageId, notification.Title, notification.Description, notification.Alert, notification.Sound, notificationIntent, suffix);
                    }
                    catch (Exception e)
                    {
                        // If building the custom notification throws out to here, the plain
                        // notification is posted with the same id and intent.
                        Utils.Utils.Error("Error building CustomNotification, Publishing regular Notification " + e);
                        Push.Notificationbuilder.NotificationBuilder.SendNotification(notification.MessageId, notification.Title, notification.Description, notification.Alert, notification.Sound, notificationIntent);
                    }
                }
                else
                {
                    Utils.Utils.Debug("Android Version Lower than JELLY_BEAN or Lollipop and above");
                    Push.Notificationbuilder.NotificationBuilder.SendNotification(notification.MessageId, notification.Title, notification.Description, notification.Alert, notification.Sound, notificationIntent);
                }
            }
        }
    }
}
