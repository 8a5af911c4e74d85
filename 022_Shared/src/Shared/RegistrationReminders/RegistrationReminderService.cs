/*
 * Decides whether a registration reminder may be shown for a trigger and records when one was last
 * sent. Approve checks IsEnabled (standalone login, no associated account, Reminders feature on).
 * For gameplay triggers it also asks the timing rule, passing the first-run date, the stored
 * last-reminder time and the current time. The last-reminder time is kept in a user setting as
 * DateTime ticks, where 0 means none. UpdateTimeStamp tells the server first and then writes the
 * local value. RegistrationInfoPopupResult wraps a string and compares by that string.
 */
using System;
using SYDENOR.Common;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.RegistrationReminders.API;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.WalletDomain;
using XLog;

namespace BRITEVEX.Shared.RegistrationReminders
{
    /// <summary>
    /// Two instances are equal when their strings are equal, even if they are not the same static
    /// field.
    /// </summary>
    public class RegistrationInfoPopupResult
    {
        private readonly string _value;

        public RegistrationInfoPopupResult(string value)
        {
            _value = value;
        }

        protected bool Equals(RegistrationInfoPopupResult other)
        {
            return string.Equals(_value, other._value);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // This exact type check means a subclass instance never equals a base instance, even
            // when the strings match.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((RegistrationInfoPopupResult) obj);
        }

        public override int GetHashCode()
        {
            // A null value hashes to 0, which agrees with string.Equals treating two nulls as
            // equal.
            return _value != null ? _value.GetHashCode() : 0;
        }

        public override string ToString()
        {
            return _value;
        }

        public static readonly RegistrationInfoPopupResult
            Connect = new RegistrationInfoPopupResult("Connect");

        public static readonly RegistrationInfoPopupResult
            OpenDetails = new RegistrationInfoPopupResult("OpenDetails");
    }

    public class RegistrationReminderService : IRegistrationReminderService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RegistrationReminderService");

        private readonly Settings.SettingProperty<long> _lastReminderTimeStampProperty;

        private readonly GameSession _gameSession;
        private readonly GamerSettings _gamerSettings;
        private readonly RegistrationReminderApi _reminderApi;
        private readonly RegistrationReminderRule _registrationReminderRule;
        private readonly RegistrationReminderSettings _registrationReminderSettings;

        public RegistrationReminderService(GameSession gameSession,
            GamerSettings gamerSettings,
            UserSettingsProvider provider,
            RegistrationReminderApi reminderApi,
            RegistrationReminderRule registrationReminderRule,
            RegistrationReminderSettings registrationReminderSettings)
        {
            _gameSession = gameSession;
            _reminderApi = reminderApi;
            _registrationReminderRule = registrationReminderRule;
            _registrationReminderSettings = registrationReminderSettings;
            _gamerSettings = gamerSettings;
            _lastReminderTimeStampProperty = provider.GetProperty("LastReminderTimeStamp", 0L);
        }

        /// <summary>
        /// A stored 0 reads as null, so ItIsTime gets null when no reminder has been recorded; the
        /// setter stores null back as 0.
        /// </summary>
        private DateTime? LastReminderTimeStamp
        {
            get
            {
                return _lastReminderTimeStampProperty.Value == 0
                    ? (DateTime?) null
                    : new DateTime(_lastReminderTimeStampProperty.Value);
            }
            set
            {
                _lastReminderTimeStampProperty.Value = value.HasValue ? value.Value.Ticks : 0;
            }
        }

        private bool _wasShownOnTryShare;

        /// <summary>
        /// Calls work in pairs. A call with a LevelUp, MegaWin, NInRow, bonus-game or gift sharing
        /// sets the flag and returns false. The next call with null returns true and clears the
        /// flag. A later null call finds the flag cleared, sets it to false and returns false. Any
        /// other non-null sharing also clears the flag.
        /// </summary>
        public bool WillDuplicateSharingReminder(SharingBase sharing)
        {
            if ((sharing == null) && _wasShownOnTryShare)
            {
                _wasShownOnTryShare = false;
                return true;
            }

            _wasShownOnTryShare = ((sharing is BonusGameSharing) ||
                                   (sharing is SharingThroughSendingGifts) ||
                                   (sharing is NInRowSharing) ||
                                   (sharing is LevelUpSharing) ||
                                   (sharing is MegaWinSharing));

            return false;
        }

        public bool WillDuplicateSharingReminder(RegistrationReminderTriggers trigger)
        {
            // The trigger is ignored; this call only uses up the flag left by a previous sharing
            // call.
            return WillDuplicateSharingReminder(null);
        }

        /// <summary>
        /// Only Core.AppException is caught, so after either a successful call or that exception
        /// the local timestamp is still written.
        /// </summary>
        public async void UpdateTimeStamp()
        {
            try
            {
                Log.Info(LogCategory.Feature | LogCategory.Api | LogCategory.Update,
                         "Updating reminder info...");

                await _reminderApi.UpdateReminderInfo();
            }
            catch (Core.AppException ex)
            {
                // Can be skipped, it's not used on client
                Log.Warn(LogCategory.Feature | LogCategory.Api,
                         "Couldn't send UPDATE_REMINDER_TS (can be skipped, it's not used on client)",
                         ex);
            }

            // The timestamp is stored as local-time ticks, which matches the DateTime.Now passed
            // to ItIsTime in Approve.
            _lastReminderTimeStampProperty.Value = DateTime.Now.Ticks;

            Log.Info(LogCategory.Feature | LogCategory.Api,
                     "Value last_reminder_ts was updated for the current user");
        }

        /// <summary>
        /// Gameplay triggers need both IsEnabled and the timing rule; a coin purchase needs only
        /// IsEnabled; any other trigger is refused.
        /// </summary>
        public bool Approve(RegistrationReminderTriggers trigger)
        {
            switch (trigger)
            {
                case RegistrationReminderTriggers.LevelUp:
                case RegistrationReminderTriggers.FiveInRow:
                case RegistrationReminderTriggers.FinishBonusGame:
                case RegistrationReminderTriggers.FinishFreeSpins:
                case RegistrationReminderTriggers.BackToLobbyFromMachine:
                    return IsEnabled && _registrationReminderRule.ItIsTime(_gamerSettings.FirstRunDate,
                                                                           LastReminderTimeStamp,
                                                                           DateTime.Now);
                case RegistrationReminderTriggers.UserPurchaseCoins:
                    return IsEnabled;
                default:
                    return false;
            }
        }

        /// <summary>
        /// API triggers are mapped to local ones. BackToLobbyFromMachine and FiveInRow go through
        /// the timed check, while the sharing and bonus triggers listed below pass whenever
        /// IsEnabled is true.
        /// </summary>
        public bool Approve(global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers trigger)
        {
            switch (trigger)
            {
                case global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.BackToLobbyFromMachine:
                    return Approve(RegistrationReminderTriggers.BackToLobbyFromMachine);
                case global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.FiveInRow:
                    return Approve(RegistrationReminderTriggers.FiveInRow);
                case global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.ShareGift:
                case global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.PromotionSharing:
                case global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.SlotoCards:
                case global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.MysteryGift:
                case global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.MegaBonus:
                case global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.LottoBonus:
                case global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.Feature:
                case global::BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.ShareButtonClicked:
                    return IsEnabled;
                default:
                    return false;
            }
        }

        /// <summary>
        /// All three conditions must hold; an associated account turns reminders off for every
        /// trigger.
        /// </summary>
        private bool IsEnabled
        {
            get
            {
                return (_gameSession.LoginMode == LoginMode.Standalone)
                    && !_registrationReminderSettings.IsAssociated
                    && _gameSession.IsFeatureEnabled(GameFeature.Reminders);
            }
        }
    }
}
