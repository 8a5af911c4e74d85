// Stand-in for the Galmeria push SDK (Xamarin.Galmeria.Core, package com.galmeria): its settings, logging, resource lookup,
// plain notification builder and the notification priority queue (its binding is 011_Jars/Galmeria.v2.4.1.cs, which needs a Java VM).
using System;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;

namespace Com.Galmeria
{
    public static class GalmeriaManager
    {
        private static Context _context;

        public static void SetmContext(Context context) => _context = context;
        public static Context GetmContext() => _context ?? Application.Context;

        public static bool IsAirVersion { get; set; }
        /// <summary>Push is on unless the app (or the user's setting) turns it off.</summary>
        public static bool PushEnabled_V3 { get; set; } = true;
        public static bool SoundEnabled { get; set; } = true;
        public static bool VibrateEnabled { get; set; } = true;
        public static long IdFromPayload { get; set; }
        /// <summary>How many pushes stay in the notification bar; -1: no limit.</summary>
        public static Java.Lang.Long NumOfPushNotificationsToDisplay { get; set; } = Java.Lang.Long.ValueOf(-1);
        public static string AppName => GetmContext()?.ApplicationInfo?.PackageName ?? Application.DevicePackageName;

        public static ISharedPreferences GetSharedPreferences(Context context) => context.GetSharedPreferences("galmeria_pref", FileCreationMode.Private);

        public static void SetConfiguration(string key, string value)
        {
            using (var editor = GetSharedPreferences(GetmContext()).Edit())
            {
                editor.PutString(key, value);
                editor.Commit();
            }
        }

        /// <summary>The app's resource id of a layout, id or drawable by name (0 when the app has none).</summary>
        public static Java.Lang.Integer GetResourceId(string name)
        {
            var ctx = GetmContext();
            var res = ctx.Resources;
            foreach (var type in new[] { "layout", "id", "drawable", "raw" })
            {
                var id = res.GetIdentifier(name, type, ctx.PackageName);
                if (id != 0) return Java.Lang.Integer.ValueOf(id);
            }
            return Java.Lang.Integer.ValueOf(0);
        }

        public static void CreateIconImageForNotification(Android.Widget.RemoteViews view, string iconUrl, string suffix)
        {
            Utils.Utils.Log("push icon " + iconUrl + " is not downloaded by the stand-in");
        }
    }

    public static class GalmeriaService
    {
        public static bool IsCustomInboxEnabled { get; set; }
    }
}

namespace Com.Galmeria.Utils
{
    public static class Utils
    {
        private const string Tag = "Galmeria";
        public static void Debug(string message) => Android.Util.Log.Debug(Tag, message);
        public static void Log(string message) => Android.Util.Log.Info(Tag, message);
        public static void Warn(string message) => Android.Util.Log.Warn(Tag, message);
        public static void Error(string message) => Android.Util.Log.Error(Tag, message);
        public static void DebugException(Exception e) => Android.Util.Log.Debug(Tag, e.ToString());

        /// <summary>Replaces the SDK's dynamic fields in a push text: {{date}} and {{time}}.</summary>
        public static string CheckForDynamicText(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            var now = DateTime.Now;
            return Regex.Replace(text, @"\{\{(date|time)\}\}", m => m.Groups[1].Value == "date" ? now.ToString("d") : now.ToString("t"));
        }

        public static Android.Graphics.Bitmap DrawableToBitmap(Android.Graphics.Drawables.Drawable drawable) => null;
    }
}

namespace Com.Galmeria.Push.Notificationbuilder
{
    /// <summary>The SDK's plain notification: title, text, sound and the intent it opens.</summary>
    public static class NotificationBuilder
    {
        public static void SendNotification(long id, string title, string tickerText, string description, string sound, Intent intent)
        {
            var ctx = Com.Galmeria.GalmeriaManager.GetmContext();
            var notification = new Notification
            {
                ContentTitle = title, TickerText = tickerText, ContentText = description, When = Java.Lang.JavaSystem.CurrentTimeMillis(),
                ContentIntent = PendingIntent.GetActivity(ctx, (int)id, intent, PendingIntentFlags.UpdateCurrent),
                Flags = NotificationFlags.AutoCancel,
            };
            ((NotificationManager)ctx.GetSystemService(Context.NotificationService)).Notify((int)id, notification);
        }
    }
}

namespace Com.Galmeria.Push.Notificationqueue
{
    /// <summary>Keeps the ids of the pushes shown, oldest (smallest id) at the bottom, up to NumOfPushNotificationsToDisplay.</summary>
    public class NotificationPriorityQueue : Java.Lang.Object
    {
        private static readonly NotificationPriorityQueue TheInstance = new NotificationPriorityQueue();
        private readonly Java.Util.PriorityQueue _queue = new Java.Util.PriorityQueue();

        public static NotificationPriorityQueue Instance => TheInstance;
        public virtual Java.Util.PriorityQueue NotificationQueue => _queue;
        public virtual bool IsNotificationQueueFull => _queue.Size() >= Math.Max(1, Com.Galmeria.GalmeriaManager.NumOfPushNotificationsToDisplay.LongValue());
        public virtual bool AddNotificationToQueue(Java.Lang.Long id) => _queue.Add(id);

        /// <summary>Drops the oldest push from the queue and from the notification bar.</summary>
        public virtual bool RemoveBottomOfQueue(NotificationManager manager)
        {
            var oldest = _queue.Poll();
            if (oldest == null) return false;
            manager.Cancel((int)((Java.Lang.Long)oldest).LongValue());
            return true;
        }
    }
}
