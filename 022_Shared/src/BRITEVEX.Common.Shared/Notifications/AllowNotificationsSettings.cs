/*
 * Holds the settings that decide when to ask the user to allow notifications. These are persistent
 * counters and flags read from the application settings provider, plus tuning values read from the
 * dynamic config. The constructor loads the stored properties and seeds OSDialogWasShown on first
 * run. It wipes the counters when the stored version differs from the running app version, then
 * reads the config, or fixed values when offline. Finally it parses the re-ask schedule into
 * ReaskIn.
 */
using System;
using System.Collections.Generic;
using DynamicConfig;
using SYDENOR.Common.Env;
using SYDENOR.Common.Settings;
using BRITEVEX.Contracts.Settings;
using XLog;

namespace BRITEVEX.Shared.Notifications
{
    public class AllowNotificationsSettings
    {
        private readonly IDeviceInfo _deviceInfo;

        private readonly SYDENOR.Common.SettingProperty<long> _allowNotificationsLastCheck;
        public readonly SYDENOR.Common.SettingProperty<bool> UserAlreadyAgreedForNotifications;
        public readonly SYDENOR.Common.SettingProperty<int> AllowNotificationsCheckCount;
        public readonly SYDENOR.Common.SettingProperty<bool> FirstLogin;
        public readonly SYDENOR.Common.SettingProperty<string> Version;
        public readonly SYDENOR.Common.SettingProperty<bool> OSDialogWasShown;

        public int CooldownAfter;
        public int AtLevel;
        public bool ShowInstructions;
        public int CloseInstructionsAfterMs;
        public int WaitBeforeShowingSetting;

        /// <summary>
        /// Re-ask intervals in config order; entries that fail to parse are skipped, so the list
        /// can be shorter than the semicolon-separated string.
        /// </summary>
        public readonly List<TimeSpan> ReaskIn = new List<TimeSpan>();

        public string _reaskIn;

        public AllowNotificationsSettings(ApplicationSettingsProvider provider, IDeviceInfo deviceInfo, IDynamicConfig dynamicConfig, IAppSettings appSettings, bool offLine)
        {
            _deviceInfo = deviceInfo;
            _allowNotificationsLastCheck = provider.GetProperty("AllowNotificationsLastCheck", 0L);
            UserAlreadyAgreedForNotifications = provider.GetProperty("UserAlreadyAgreedForNotifications", false);
            FirstLogin = provider.GetProperty("FirstLogin", true);
            AllowNotificationsCheckCount = provider.GetProperty("AllowNotificationsCheckCount", 0);
            Version = provider.GetProperty("AllowNotificationsVersion", string.Empty);
            OSDialogWasShown = provider.GetProperty<bool>("OSDialogWasShown");

            // Only when nothing is stored yet: the dialog counts as shown when the app settings
            // hold NotificationsEnabled set to true, and an unset or false value gives false.
            if (OSDialogWasShown.HasValue == false)
            {
                OSDialogWasShown.Value = appSettings.NotificationsEnabled.HasValue && appSettings.NotificationsEnabled.Value;
            }

            // A fresh install stores an empty version, so this reset also runs the first time.
            // Reset then writes the current version, so the next start skips it.
            if((string)Version != _deviceInfo.ApplicationVersion)
            {
                Reset();
            }

            CooldownAfter = dynamicConfig.Get<int>("allow_notifications:cooldown_after");
            _reaskIn = dynamicConfig.Get<string>("allow_notifications:reask_in");
            AtLevel = dynamicConfig.Get<int>("allow_notifications:show_at_level");
            ShowInstructions = dynamicConfig.Get<bool>("allow_notifications:show_instructions");
            WaitBeforeShowingSetting = dynamicConfig.Get<int>("allow_notifications:wait_before_show_settings_ms");

            // Offline mode overwrites every config value read above, so the log line and the
            // parsing below use the fixed data.
            if (offLine)
            {
                SetFakeData();
            }

            Log.Info($"Got settings from server: reaskIn = {_reaskIn}, cooldown_after = {CooldownAfter}, at_level = {AtLevel}");

            var reaskIn = _reaskIn.Split(';');
            foreach (var itemReaskIn in reaskIn)
            {
                try
                {
                    // The format is days:hours:minutes, so "03:00:00" parses to three days and
                    // "00:00:00" to zero. A bad entry, such as the empty string that an empty
                    // config value splits into, raises FormatException and is only logged.
                    ReaskIn.Add(TimeSpan.ParseExact(itemReaskIn, @"dd\:hh\:mm", null));
                }
                catch (FormatException)
                {
                    Log.Warn($"'{itemReaskIn}': Bad Format for '{@"dd\:hh\:mm"}'");
                }
                catch (OverflowException)
                {
                    Log.Warn($"'{itemReaskIn}': Overflow");
                }

            }
        }

        private void SetFakeData()
        {
            // Parses to six intervals: 0, 0, 3, 7, 7 and 14 days.
            _reaskIn = "00:00:00;00:00:00;03:00:00;07:00:00;07:00:00;14:00:00";
            CooldownAfter = 10;
            AtLevel = 3;
            ShowInstructions = true;
            WaitBeforeShowingSetting = 0;
        }

        public DateTime AllowNotificationsLastCheck
        {
            // Stored as raw ticks. The getter always labels them UTC and the setter keeps only
            // Ticks, so callers must pass UTC times. The default of 0 reads back as
            // DateTime.MinValue.
            get { return new DateTime((long)_allowNotificationsLastCheck, DateTimeKind.Utc); }
            set { _allowNotificationsLastCheck.Value = value.Ticks; }
        }

        /// <summary>
        /// Clears the ask history and records the current app version, so the version check in the
        /// constructor matches on the next start.
        /// </summary>
        private void Reset()
        {
            Log.Info("Reset settings");
            _allowNotificationsLastCheck.Value = 0L;
            UserAlreadyAgreedForNotifications.Value = false;
            AllowNotificationsCheckCount.Value = 0;
            FirstLogin.Value = true;
            Version.Value = _deviceInfo.ApplicationVersion;
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("AllowNotificationsSettings");
    }
}
