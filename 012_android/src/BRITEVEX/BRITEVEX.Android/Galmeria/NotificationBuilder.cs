/*
 * Builds and posts a notification whose body is a RemoteViews layout. The layout and its view ids
 * are looked up by name through GalmeriaManager.GetResourceId, optionally with a suffix such as
 * _white. SendCustomNotification fills in the subject, message and time text, then applies
 * optional styling from the JSON string in the intent's apx_rp extra. Each styling field has its
 * own try block, so a missing or bad field skips only that field. The method then adds sound,
 * vibration and the expanded view, and hands the notification to fireNotification, which posts it
 * directly or keeps the number shown within the limit tracked by NotificationPriorityQueue.
 * PlayBroadcastReceiver and PlayIntentService take GCM intents under a wake lock and rebroadcast
 * message payloads as an ordered broadcast.
 */
using System;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Text.Format;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Galmeria;
using Com.Galmeria.Push.Notificationqueue;
using Com.Galmeria.Utils;
using Org.Json;
using Java.Lang;
using Java.Util;
using NotificationCompat = Android.Support.V4.App.NotificationCompat;
using Push = Com.Galmeria.Push;

namespace BRITEVEX.Android.Galmeria
{
    public class NotificationBuilder
    {
        /// <summary>
        /// Used as the small icon of every custom notification, so it must hold a valid drawable
        /// resource id before SendCustomNotification runs.
        /// </summary>
        public static int AppIconResourceId;

        /// <summary>
        /// GalmeriaPush passes the push description as tickerText and the alert as description, so
        /// the alert fills the message view and the content text. The id serves as the notification
        /// id, the PendingIntent request code and the queue key.
        /// </summary>
        public static void SendCustomNotification(long id, string title, string tickerText, string description, string soundResource, Intent intent, string suffix)
        {
            var ctx = GalmeriaManager.GetmContext();
            try
            {

                var packageName = ctx.PackageName;
                var bundle = intent.Extras;
                Utils.Debug("SendCustomNotification : id=" + id);
                Utils.Debug("SendCustomNotification : title=" + title);
                Utils.Debug("SendCustomNotification : tickerText=" + tickerText);
                Utils.Debug("SendCustomNotification : description=" + description);
                Utils.Debug("SendCustomNotification : extras=" + bundle);

                var notificationView = new RemoteViews(packageName, GalmeriaManager.GetResourceId("custom_push" + suffix).IntValue());

                // Set before the PendingIntent is created so that the flag is part of the intent
                // the activity receives on tap.
                intent.PutExtra("OPENED_FROM_NOTIFICATION", true);

                // Using the id as request code with UpdateCurrent gives each message its own
                // PendingIntent; a repeated id reuses it and replaces its extras.
                var contentIntent = PendingIntent.GetActivity(ctx, (int)id, intent, PendingIntentFlags.UpdateCurrent);


                var subjectId = GalmeriaManager.GetResourceId("push_subject" + suffix).IntValue();
                var messageId = GalmeriaManager.GetResourceId("push_message" + suffix).IntValue();
                var timeId = GalmeriaManager.GetResourceId("push_hour" + suffix).IntValue();

                notificationView.SetTextViewText(subjectId, title);
                notificationView.SetTextViewText(messageId, description);
                Date notificationDate = new Date();
                // Shows the posting time in 12-hour form with an AM/PM marker, for example 3:07PM.
                notificationView.SetTextViewText(timeId, DateFormat.Format("h:mmaa", notificationDate));

                var richPushJSONPayload = bundle.GetString(("apx_rp")); //will come as JSON string

                // GalmeriaPush stored messageId as a long, so GetLong reads back the same value
                // that is used as the id.
                GalmeriaManager.IdFromPayload = bundle.GetLong("messageId");

                Utils.Log("SendCustomNotification : idFromPayload=" + GalmeriaManager.IdFromPayload);
                Utils.Log("richPushJSONPayload : " + richPushJSONPayload);

                // An empty payload is only logged here; the JSONObject constructor below then
                // throws a JSONException, which skips all styling and keeps the texts already set
                // above.
                if (richPushJSONPayload == null || richPushJSONPayload.Equals("", StringComparison.InvariantCultureIgnoreCase))
                {
                    Utils.Log("Payload does not contain RichPush payload");
                }

                try
                {
                    JSONObject content = new JSONObject(richPushJSONPayload);
                    try
                    {

                        var backGroundSet = content.GetString("background");

                        Utils.Log("Push Background Set : " + backGroundSet);
                        try
                        {
                            // A colour string such as #FF0000 parses here; a URL value throws, is
                            // logged, and still reaches the image check below.
                            var backGround = Color.ParseColor(backGroundSet.ToUpperInvariant());
                            var push_image_id = GalmeriaManager.GetResourceId("push_image" + suffix).IntValue();
                            // SetInt calls setBackgroundColor on the image view inside the remote
                            // layout, passing the colour as an ARGB int.
                            notificationView.SetInt(push_image_id, "setBackgroundColor", backGround.ToArgb());
                            var imgview = (ImageView)LayoutInflater.From(ctx).Inflate(GalmeriaManager.GetResourceId("custom_push").IntValue(), null).FindViewById(push_image_id);
                            imgview.SetBackgroundColor(backGround);
                            imgview.PostInvalidate();
                        }
                        catch (Java.Lang.Exception e3)
                        {
                            Utils.Log("Push Background Exception : " + e3);
                        }

                        if (backGroundSet.Contains("http://") || backGroundSet.Contains("www"))
                        {
                            var bitmap = GetBitmap(backGroundSet);
                            notificationView.SetImageViewBitmap(GalmeriaManager.GetResourceId("push_image" + suffix).IntValue(), bitmap);
                        }
                    }
                    catch (Java.Lang.Exception e)
                    {
                        Utils.Warn("Push Background Exception (Missing/Invalid) : " + e);
                        Utils.DebugException(e);
                    }

                    try
                    {
                        string iconImg = content.GetString("icon");
                        Utils.Log("Push Icon Set : " + iconImg);

                        // An empty icon string keeps the layout's own icon; a missing icon key
                        // throws and the catch puts the application icon into push_icon instead.
                        if (iconImg.Length != 0)
                        {
                            GalmeriaManager.CreateIconImageForNotification(notificationView, iconImg, suffix);
                        }
                    }
                    catch (Java.Lang.Exception e)
                    {
                        Utils.Warn("Push Icon Exception (Missing/Invalid) : " + e);
                        Utils.DebugException(e);
                        var drawable = ctx.PackageManager.GetApplicationIcon(ctx.PackageName);

                        var imageView = new ImageView(ctx);
                        imageView.SetImageDrawable(drawable);

                        notificationView.SetImageViewBitmap(GalmeriaManager.GetResourceId("push_icon" + suffix).IntValue(), Utils.DrawableToBitmap(drawable));
                    }

                    try
                    {
                        string subjectText = content.GetJSONObject("Subject").GetString("text");
                        subjectText = Utils.CheckForDynamicText(subjectText);
                        Utils.Log("Push Subject JSON Set : " + subjectText);
                        // An empty subject text falls back to the title argument.
                        notificationView.SetTextViewText(subjectId, (subjectText.Length == 0) ? title : subjectText);
                    }
                    catch (Java.Lang.Exception e)
                    {
                        Utils.Warn("Push Subject JSON Exception (Missing/Currpot) : " + e);
                        Utils.DebugException(e);
                    }

                    try
                    {
                        // Android's JSON GetString also turns numbers into strings, so the numeric
                        // size 20 written by CreateJsonMessage parses to 20.0 here.
                        var titleSubjectSize = Float.ParseFloat(content.GetJSONObject("Subject").GetString("size"));

                        notificationView.SetFloat(subjectId, "setTextSize", titleSubjectSize);
                    }
                    catch (Java.Lang.Exception e)
                    {
                        Utils.Warn("textView Subject Size Exception (Missing/Invalid)  : " + e);
                    }

                    try
                    {
                        // CreateJsonMessage writes no Desc size, so for payloads built there this
                        // throws and the layout's own text size stays.
                        var bodySize = Float.ParseFloat(content.GetJSONObject("Desc").GetString("size"));

                        notificationView.SetFloat(messageId, "setTextSize", bodySize);
                    }
                    catch (Java.Lang.Exception e)
                    {
                        Utils.Warn("textView Body Size Exception (Missing/Currpot) : " + e);
                    }

                    try
                    {
                        string bodyText = content.GetJSONObject("Desc").GetString("text");
                        bodyText = Utils.CheckForDynamicText(bodyText);
                        Utils.Log("Push Description JSON Set : " + bodyText);
                        notificationView.SetTextViewText(messageId, bodyText);
                    }
                    catch (Java.Lang.Exception e)
                    {
                        Utils.Warn("Push Description JSON Exception (Missing/Currpot) : " + e);
                        Utils.DebugException(e);
                    }

                    try
                    {
                        string subjectColor = content.GetJSONObject("Subject").GetString("color");
                        Utils.Log("Push Subject Color JSON Set : " + subjectColor);
                        // Unlike the background, this colour is parsed as given, without
                        // upper-casing.
                        notificationView.SetTextColor(subjectId, Color.ParseColor(subjectColor));
                    }
                    catch (Java.Lang.Exception e)
                    {
                        Utils.Warn("Push Subject Color JSON Exception (Missing/Invalid) : " + e);
                        Utils.DebugException(e);
                    }

                    try
                    {
                        string descColor = content.GetJSONObject("Desc").GetString("color");
                        Utils.Log("Push Description Color JSON Set : " + descColor);
                        notificationView.SetTextColor(messageId, Color.ParseColor(descColor));
                    }
                    catch (Java.Lang.Exception e)
                    {
                        Utils.Warn("Push Description Color JSON Exception (Missing/Invalid) : " + e);
                        Utils.DebugException(e);
                    }

                    int numLines;

                    try
                    {
                        numLines = content.GetInt("noLines");
                        Utils.Log("Push Lines JSON Set : " + numLines);
                    }
                    catch (Java.Lang.Exception e)
                    {
                        Utils.Warn("Push Lines JSON Exception (Missing/Invalid): " + e);
                        Utils.DebugException(e);
                    }

                    try
                    {
                        int height = content.GetInt("height");
                        Utils.Log("Push Height Set : " + height);
                    }
                    catch (Java.Lang.Exception e)
                    {
                        Utils.Warn("Push Height Exception (Missing/Invalid): " + e);
                        Utils.DebugException(e);
                    }

                    Utils.Log("show CustomPush Success");
                }
                catch (JSONException e)
                {
                    Utils.Log("show CustomPush Failed (Missing/Invalid)");
                    Utils.Debug(e.ToString());
                    Utils.DebugException(e);
                }

                global::Android.Net.Uri sound = null;
                if (GalmeriaManager.SoundEnabled && soundResource != null)
                {
                    soundResource = soundResource.ToLowerInvariant();
                    if (soundResource.Contains("."))
                    {
                        soundResource = soundResource.Substring(0, soundResource.LastIndexOf('.')).ToLowerInvariant();
                    }
                    sound = global::Android.Net.Uri.Parse("android.resource://" + ctx.PackageName + "/raw/" + (GalmeriaManager.IsAirVersion ? "galmeriasound" : soundResource));
                }

                // SetContent installs the remote layout as the collapsed view; AutoCancel removes
                // the notification once it is tapped.
                NotificationCompat.Builder notificationBuilder = new NotificationCompat.Builder(ctx)
                        .SetWhen(JavaSystem.CurrentTimeMillis())
                        .SetSmallIcon(AppIconResourceId)
                        .SetContentText(description)
                        .SetTicker(tickerText)
                        .SetAutoCancel(true)
                        .SetContentIntent(contentIntent)
                        .SetContent(notificationView);

                if (sound != null)
                {
                    notificationBuilder.SetSound(sound);
                }

                NotificationManager notificationmanager = (NotificationManager)ctx.GetSystemService(Context.NotificationService);

                
                var notification = notificationBuilder.Build();

                if (GalmeriaManager.VibrateEnabled)
                {
                    // Vibration is added as a default flag on the built Notification object rather
                    // than through the builder.
                    notification.Defaults |= NotificationDefaults.Vibrate;
                }

                // From API 16 the same RemoteViews also serves as the expanded view and the
                // notification gets maximum priority; earlier versions get only the collapsed
                // content view.
                if ((int)Build.VERSION.SdkInt >= 16)
                {
                    notification.BigContentView = notificationView;
                    notificationBuilder.SetStyle(new NotificationCompat.BigTextStyle().SetSummaryText(description));
                    notification.Priority = (int)NotificationPriority.Max;
                }
                else
                {
                    notification.ContentView = notificationView;
                }
                Utils.Log("SendCustomNotification : About to show Push Notification with ID = " + id);
                fireNotification((int)id, notificationmanager, notification);
            }
            catch (System.Exception e)
            {
                Utils.Error("Failed Custom Push Posting (Failed in Payload Reading) : " + e);
                Utils.Log("Switching to Regular Push");
                // Any failure in the custom path posts the plain library notification with the
                // same id, texts, sound and intent.
                Push.Notificationbuilder.NotificationBuilder.SendNotification((int)id, title, tickerText, description, soundResource, intent);
            }
        }

        /// <summary>
        /// While the queue is not full, the id is added and the notification posted. When it is
        /// full, RemoteItemBottomOfQueue is given the manager and makes room before the new id is
        /// added.
        /// </summary>
        private static void fireNotification(long id, NotificationManager notificationmanager, Notification ntf)
        {
            Java.Lang.Long numOfPushNotificationsToDisplay = GalmeriaManager.NumOfPushNotificationsToDisplay;
            Utils.Log("About to fire notification " + id + " to the Notification Manager");
            // The limit is compared through its string form, so only exactly -1 selects the
            // unlimited mode that posts without touching the queue.
            if (numOfPushNotificationsToDisplay.ToString().Equals("-1", StringComparison.InvariantCultureIgnoreCase))
            {
                notificationmanager.Notify((int)id, ntf);
                Utils.Log("Finished firing notification " + id + " to the Notification Manager , no limit mode");
                return;
            }
            NotificationPriorityQueue notificationPriorityQueue = NotificationPriorityQueue.Instance;
            if (!notificationPriorityQueue.IsNotificationQueueFull)
            {
                notificationPriorityQueue.AddNotificationToQueue(Java.Lang.Long.ValueOf(id));
                notificationmanager.Notify((int)id, ntf);
            }
            else
            {
                // When the full queue holds one id, a new id replaces it only if larger: with 100
                // queued, 120 is posted and 90 is dropped without posting. Larger queues always
                // take the new notification.
                if (notificationPriorityQueue.NotificationQueue.Size() == 1)
                {
                    if (((Java.Lang.Long)notificationPriorityQueue.NotificationQueue.Peek()).LongValue() < id)
                    {
                        notificationPriorityQueue.RemoveBottomOfQueue(notificationmanager);
                        notificationPriorityQueue.AddNotificationToQueue(Java.Lang.Long.ValueOf(id));
                        notificationmanager.Notify((int)id, ntf);
                    }
                    else
                    {
                        Utils.Debug("Incoming MsgID (" + id + ") is older then top of the Queue, ignoring");
                    }
                }
                else
                {
                    notificationPriorityQueue.RemoveBottomOfQueue(notificationmanager);
                    notificationPriorityQueue.AddNotificationToQueue(Java.Lang.Long.ValueOf(id));
                    notificationmanager.Notify((int)id, ntf);
                }
            }
            Utils.Log("Finished firing notification " + id + " to the Notification Manager under last X msgs");
        }

        /// <summary>
        /// Downloads synchronously by blocking on the HttpClient task on the calling thread; any
        /// error is logged and null is returned.
        /// </summary>
        private static Bitmap GetBitmap(string url)
        {
            Bitmap bm = null;
            try
            {
                using (var client = new HttpClient())
                using (var stream = client.GetStreamAsync(url).Result)
                    bm = BitmapFactory.DecodeStream(stream);
            }
            catch (System.Exception e)
            {
                Log.Error("Renvatra", e.ToString());
            }
            return bm;
        }
    }

    /// <summary>
    /// The permission attribute limits senders to those holding the c2dm SEND permission.
    /// </summary>
    [BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND", Name = "sm.android.galmeria.PlayBroadcastReceiver")]
    [IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new[] { "@PACKAGE_NAME@" })]
    public class PlayBroadcastReceiver : WakefulBroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // Redirects the same intent to PlayIntentService and holds a wake lock until that
            // service calls CompleteWakefulIntent.
            StartWakefulService(context, intent.SetClass(context, typeof (PlayIntentService)));
            SetResult(Result.Ok, null, null);
        }
    }

    [Service(Name = "sm.android.galmeria.PlayIntentService")]
    public class PlayIntentService : IntentService
    {
        /// <summary>
        /// Only intents with extras and the plain message type are forwarded; send-error and
        /// deleted-messages types are only logged.
        /// </summary>
        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                var extras = intent.Extras;
                var gcm = global::Android.Gms.Gcm.GoogleCloudMessaging.GetInstance(this);
                var messageType = gcm.GetMessageType(intent);
                if (extras != null)
                {
                    if (global::Android.Gms.Gcm.GoogleCloudMessaging.MessageTypeSendError.Equals(messageType))
                    {
                        Utils.Debug("Received: MESSAGE_TYPE_SEND_ERROR" + extras);
                    }
                    else if (global::Android.Gms.Gcm.GoogleCloudMessaging.MessageTypeDeletedMessages.Equals(messageType))
                    {
                        Utils.Debug("Received: MESSAGE_TYPE_DELETED" + extras);
                    }
                    else if (global::Android.Gms.Gcm.GoogleCloudMessaging.MessageTypeMessage.Equals(messageType))
                    {
                        Utils.Debug("Received: " + extras);
                        OnMessage(extras);
                    }
                }
            }
            finally
            {
                // Runs in finally so the wake lock is released even when handling throws.
                WakefulBroadcastReceiver.CompleteWakefulIntent(intent);
            }
        }

        private void OnMessage(Bundle extras)
        {
            // Rebroadcasts the payload on the push action from NotificationConstants as an ordered
            // broadcast, so matching receivers run one at a time in priority order.
            var intentPushMessage = new Intent(Common.Notifications.NotificationConstants.GetIntentPushMessage(this.ApplicationContext));
            intentPushMessage.PutExtras(extras);
            SendOrderedBroadcast(intentPushMessage, null);
            
        }
    }
}
