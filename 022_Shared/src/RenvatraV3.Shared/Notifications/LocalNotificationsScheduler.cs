/*
 * Holds pending local notifications in a queue and hands the ones still in the future to the
 * notification processor when the app pauses or closes. When the app is launched or resumed, the
 * processor's notifications are cancelled. Bonus and booster scheduling each replace only their
 * own kind of entry in the queue. Scheduling drains the queue, so each entry is handed over once,
 * and a later pause sends nothing until new entries are scheduled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Utils;
using Autofac;
using XLog;

namespace BRITEVEX.Shared.Notifications
{
    /// <summary>
    /// As an Autofac IStartable, Start runs when the container builds this instance, which wires up
    /// the app lifecycle events.
    /// </summary>
    public class LocalNotificationsScheduler : IStartable
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger("LocalNotificationsScheduler");

        private readonly AppSettings _appSettings;
        private readonly INotificationProcessor _notificationProcessor;
        private readonly RootEventAggregator _eventAggregator;
        /// <summary>
        /// Not readonly because the schedule methods rebuild the queue to drop one kind of
        /// notification.
        /// </summary>
        private Queue<ScheduledNotification> _notifications;

        public LocalNotificationsScheduler(AppSettings appSettings, INotificationProcessor notificationProcessor, RootEventAggregator eventAggregator)
        {
            _appSettings = appSettings;
            _notificationProcessor = notificationProcessor;
            _eventAggregator = eventAggregator;
            _notifications = new Queue<ScheduledNotification>();
        }

        void IStartable.Start()
        {
            // Each handler gets the subscriber as o rather than capturing this.
            _eventAggregator.AppPaused.WeakSubscribe(this, (o, v) => o.ScheduleNotification());
            _eventAggregator.AppResumed.WeakSubscribe(this, (o, v) => o.ClearOldNotifications());
            _eventAggregator.AppClosing.WeakSubscribe(this, (o, v) => o.ScheduleNotification());
            _eventAggregator.Launched.WeakSubscribe(this, (o, v) => o.ClearOldNotifications());
        }

        public void ScheduleBonusNotification(BonusModel bonusModel, global::BRITEVEX.Contracts.Session.LoginMode loginMode, string firstName)
        {
            var mode = loginMode.ToModelLoginMode();
            ScheduleBonusNotification(bonusModel, mode, firstName);
        }

        public void ScheduleBonusNotification(BonusModel bonusModel, LoginMode loginMode, string firstName)
        {
            var bonuses = _notifications.OfType<BonusScheduledNotification>();
            // The Queue constructor enumerates the lazy bonuses query before _notifications is
            // reassigned, so the filter runs against the old queue. All existing bonus entries are
            // dropped and booster entries are kept.
            _notifications = new Queue<ScheduledNotification>(_notifications.Except(bonuses));
            Log.Info(LogCategory.Feature, $"Schedule Bonus notification with bonusModel - {bonusModel.BonusType}, loginMode - {loginMode}, firstName - {firstName}");

            // A lotto bonus gets two messages: one at ReadyTime, and one a day before
            // LottoExpireTime. For example, an expiry at 18:00 on day 10 gives a last-chance
            // message at 18:00 on day 9.
            if (bonusModel.BonusType == BonusType.LottoBonus)
            {
                var heyUserMessage = CreateHeyUserMessage(loginMode, firstName);
                var msg = heyUserMessage + " " + Message.PlayLottoBonus;
                _notifications.Enqueue(CreateNotification(msg, bonusModel.ReadyTime, LocalMessageTypes.PlayLottoBonus));
                msg = heyUserMessage + " " + Message.LastChancePlayLottoBonus;
                _notifications.Enqueue(CreateNotification(msg, bonusModel.LottoExpireTime.AddDays(-1), LocalMessageTypes.LastChancePlayLottoBonus));

                return;
            }

            // The text depends on LottoBonusEnabled, but both texts use the CollectSpecialBonusNow
            // message type.
            var message = bonusModel.LottoBonusEnabled ? Message.CollectSpecialBonusNow : Message.SpecialBonusWaiting;
            _notifications.Enqueue(CreateNotification(message, bonusModel.ReadyTime, LocalMessageTypes.CollectSpecialBonusNow));

            // On consecutive day 3, a last-chance message is set for 20:00 on tomorrow's UTC date,
            // or for LottoReadyTime if that is earlier. For example, at 15:00 UTC t becomes 20:00
            // UTC tomorrow; if LottoReadyTime is 10:00 tomorrow, that time is used instead.
            if (bonusModel.LottoConsecutiveDay == 3)
            {
                var nowUtc = DateTime.UtcNow;
                var date = nowUtc.Date;
                var t = date.AddDays(1).AddHours(20);
                if (t > bonusModel.LottoReadyTime)
                {
                    t = bonusModel.LottoReadyTime;
                }

                message = CreateHeyUserMessage(loginMode, firstName) + " " + Message.LastChancePlayLottoBonus;
                _notifications.Enqueue(CreateNotification(message, t, LocalMessageTypes.LastChancePlayLottoBonus));
            }
        }

        public void ScheduleBoosterNotification(BoostersRepository boosters)
        {
            var bonuses = _notifications.OfType<BoosterScheduledNotification>();
            _notifications = new Queue<ScheduledNotification>(_notifications.Except(bonuses));

            // One notification per repository entry, set one day before that booster's ReadyTime
            // converted to local time. The foreach below runs this query.
            var schBoosters = from booster in boosters
                              let message = string.Format(Message.BoosterTakeAdvantage, booster.Key.ToFullName())
                              select CreateNotification(message, booster.Value.ReadyTime.ToLocalTime().AddDays(-1), LocalMessageTypes.BoosterTakeAdvantage, SheduledNotificationTypes.Booster);

            foreach (var schBooster in schBoosters)
            {
                _notifications.Enqueue(schBooster);
            }
        }

        private static string CreateHeyUserMessage(LoginMode loginMode, string firstName)
        {
            // In social-network mode a first name X gives "Hey X!"; in every other mode it gives
            // "Hey!".
            return string.Format(Message.HeyUserFormat, loginMode == LoginMode.SocialNetwork ? " " + firstName : string.Empty);
        }

        /// <summary>
        /// Bonus is the default kind. Any other kind than Bonus or Booster throws.
        /// </summary>
        private ScheduledNotification CreateNotification(string message, DateTime time, LocalMessageTypes messageType, SheduledNotificationTypes notificationType = SheduledNotificationTypes.Bonus)
        {
            var localMessage =  new LocalNotificationMessage(AppResources.Renvatra, message, messageType);

            switch (notificationType)
            {
                case SheduledNotificationTypes.Bonus:
                    return new BonusScheduledNotification(localMessage, time);
                case SheduledNotificationTypes.Booster:
                    return new BoosterScheduledNotification(localMessage, time);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ClearOldNotifications()
        {
            _notificationProcessor.CancelNotifications();
        }

        private void ScheduleNotification()
        {
            // A null or false setting returns before the queue is touched, so the pending entries
            // stay for the next pause.
            if (!_appSettings.NotificationsEnabled.HasValue || !_appSettings.NotificationsEnabled.Value)
            {
                return;
            }

            var notifications = new List<ScheduledNotification>(_notifications.Count);
            // The whole queue is drained, and entries whose time has already passed are discarded
            // rather than kept.
            while (_notifications.Count > 0)
            {
                var scheduledNotification = _notifications.Dequeue();
                if (DateTime.Now < scheduledNotification.Time)
                {
                    notifications.Add(scheduledNotification);
                }
            }

            if (notifications.Count > 0)
            {
                _notificationProcessor.ScheduleNotifications(notifications.ToArray());
            }
        }

        private static class Message
        {
            public const string HeyUserFormat = "Hey{0}!";
            public const string PlayLottoBonus = "Don't miss your chance to play the Lotto Bonus game today! Click here to play now!";
            public const string LastChancePlayLottoBonus = "Last chance to play the Lotto Bonus game today! It expires in 24 hours!";
            public const string SpecialBonusWaiting = "Your Renvatra Special Bonus is waiting in the Renvatra lobby. Want to collect it now?";
            public const string CollectSpecialBonusNow = "Collect your Special Bonus NOW and get closer to the Lotto Bonus! Don't miss out on FREE COINS!";
            public static readonly string BoosterTakeAdvantage = AppResources.LocalNotification_Booster;
        }
    }
}
