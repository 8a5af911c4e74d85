/*
 * Schedules up to four local notifications as RTC alarms that start ReminderService with the
 * message packed into a Bundle, and cancels them by rebuilding matching PendingIntents. Each slot
 * has a fixed request code, so scheduling again replaces whatever alarm was in that slot. The
 * notifications-enabled setting is copied into the "notifications" shared preferences at
 * construction and again on every change until Dispose. The extension class converts messages to
 * and from Bundles for the alarm intent.
 */
using System;
using System.Linq;
using BRITEVEX.Shared.Notifications;
using Android.App;
using Android.Content;
using Android.OS;
using BRITEVEX.Shared.Settings;
using Java.Util;

namespace BRITEVEX.Android.Common.Notifications
{
    public class AndroidNotificationProcessor : INotificationProcessor, IDisposable
    {
        /// <summary>
        /// One request code per slot. The array length caps how many notifications can be pending
        /// at once.
        /// </summary>
        private static readonly int[] LocalNotificationIds = new int[]
        {
            2838,
            2839,
            2840,
            2841,
        };

        private readonly Context _context;
        private readonly AppSettings _appSettings;
        private readonly AlarmManager _alarmManager;

        public AndroidNotificationProcessor(Context context, AppSettings appSettings)
        {
            _context = context;
            _appSettings = appSettings;
            _alarmManager = (AlarmManager)_context.GetSystemService(Context.AlarmService);

            if (_appSettings.NotificationsEnabled.HasValue)
            {
                ConfigureLocalNotifications(_appSettings.NotificationsEnabled.Value);
            }
            _appSettings.NotificationsEnabled.ValueChanged += OnNotificationsEnabledChanged;
        }

        public void Dispose()
        {
            _appSettings.NotificationsEnabled.ValueChanged -= OnNotificationsEnabledChanged;
        }

        public void ScheduleNotifications(ScheduledNotification[] scheduledNotifications)
        {
            Calendar tomorrowDate = Calendar.Instance;

            // Notifications beyond the fourth are ignored.
            for (int i = 0; i < Math.Min(scheduledNotifications.Length, LocalNotificationIds.Length); i++)
            {
                LocalNotificationMessage message = scheduledNotifications[i].Message;
                TimeSpan timeFromNow = scheduledNotifications[i].Time - DateTime.Now;
                int notificationId = LocalNotificationIds[i];

                // An exactly zero offset is replaced by 10 seconds. A time 90 s ahead adds 90000
                // ms, and a past time adds a negative offset, which puts the alarm in the past.
                long timeToWaitBeforeFire = (long)(Math.Abs(timeFromNow.TotalMilliseconds - 0) < double.Epsilon ? 10000d : timeFromNow.TotalMilliseconds);
                // The same Calendar is reused: the offset is added here and subtracted again after
                // scheduling, so every alarm is measured from the single instant read before the
                // loop.
                tomorrowDate.TimeInMillis += timeToWaitBeforeFire;
                var alarmIntent = new Intent(_context, typeof(ReminderService));
                alarmIntent.PutExtras(message.ToBundle());
                // CancelCurrent with this slot's request code cancels any earlier PendingIntent
                // for the slot, so the new extras take effect.
                var pendingIntent = PendingIntent.GetService(_context, notificationId, alarmIntent, PendingIntentFlags.CancelCurrent);
                _alarmManager.Set(AlarmType.Rtc, tomorrowDate.TimeInMillis, pendingIntent);
                tomorrowDate.TimeInMillis -= timeToWaitBeforeFire;
            }
        }

        public void CancelNotifications()
        {
            foreach (var notificationId in LocalNotificationIds)
            {
                var alarmIntent = new Intent(_context, typeof(ReminderService));
                // PendingIntent matching ignores extras, so a bare intent with the same request
                // code targets the scheduled alarm.
                var pendingIntent = PendingIntent.GetService(_context, notificationId, alarmIntent, PendingIntentFlags.CancelCurrent);
                _alarmManager.Cancel(pendingIntent);
            }
        }

        private void ScheduleNotification(LocalNotificationMessage message, TimeSpan time, int notificationId)
        {
        }

        public void CancelNotification()
        {
        }

        private void OnNotificationsEnabledChanged(bool enabled)
        {
            ConfigureLocalNotifications(enabled);
        }

        private void ConfigureLocalNotifications(bool enabled)
        {
            var settings = _context.ApplicationContext.GetSharedPreferences("notifications", FileCreationMode.Private);
            var editor = settings.Edit();
            editor.PutBoolean("enabled", enabled);
            // Apply writes the preference asynchronously.
            editor.Apply();
        }
    }

    public static class LocalNotificationMessageExtensions
    {
        public static Bundle ToBundle(this LocalNotificationMessage message)
        {
            // A null message converts to a null Bundle, and ToNotificationMessage maps a null
            // Bundle back to null.
            if (message == null)
            {
                return null;
            }

            var bundle = new Bundle();
            bundle.PutString("Title", message.Title);
            bundle.PutString("Message", message.Message);
            bundle.PutInt("messagetype", message.MessageType);

            return bundle;
        }

        public static LocalNotificationMessage ToNotificationMessage(this Bundle bundle)
        {
            if (bundle == null)
            {
                return null;
            }

            string title = bundle.GetString("Title") ?? string.Empty;
            string message = bundle.GetString("Message") ?? string.Empty;
            // A missing type becomes -1 and missing strings become empty, so a partial Bundle
            // still yields a message.
            int messageType = bundle.ContainsKey("messagetype") ? bundle.GetInt("messagetype") : -1;

            return new LocalNotificationMessage(title, message, messageType);
        }
    }
}
