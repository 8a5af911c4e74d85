/*
 * Builds the application-wide settings from a settings provider, binding each persistent value to
 * a named key with its default. The constructor assigns every field, so it must finish before any
 * property is read. It also gives the install a random identifier on first use, and later runs
 * keep that identifier because the check only fires while the stored value is null. Dates are kept
 * as tick counts and turned back into DateTime values by the properties at the end.
 */
using BRITEVEX.Shared.Common.Model;
using System;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Shared.Settings
{
    public partial class AppSettings
    {
        private readonly SettingProperty<long> _firstRunDateProperty;
        private readonly SettingProperty<long> _lastLoginDateTime;
        private readonly SettingProperty<long> _previousLoginDateTime;
        
        public readonly SettingProperty<string> Guid;
        public readonly SettingProperty<string> StandaloneLoginToken;
        public readonly SettingProperty<string> Udid;
        public readonly SettingProperty<bool> HasSeenTournamaniaStandaloneIntroScreen;
        public readonly SettingProperty<string> CurrentServerUrl;
        public readonly SettingProperty<string> CurrentProxyUrl;
        public readonly SettingProperty<bool> NotificationsEnabled;
        public readonly SettingProperty<LoginMode> LastLoginType;
        public readonly SettingProperty<int> LaunchCount;
        public readonly SettingProperty<int> LastRecordedRetentionDay;
        public readonly SettingProperty<bool> NeedProcessCoupon;
        public readonly SettingProperty<string> FirstCouponToken;
        public readonly SettingProperty<string> LastCollectedCouponToken;
        public bool HasUserAlreadyLoggedIn;
        public bool HasUserAlreadyOpenedArena;
        public bool HasSeenTournamaniaMaintenancePopup;
        public SettingProperty<bool?> IsLocalDynamicConfig;
        public readonly ServerConfigSource ServerConfigSource = new ServerConfigSource();
        

        public AppSettings(ApplicationSettingsProvider provider)
        {
            _provider = provider;
            // The first-run date uses local time as its default, while both login times use UTC.
            // The properties below read each one back with the matching kind.
            _firstRunDateProperty = provider.GetProperty("FirstRunDate", DateTime.Now.Ticks);
            _lastLoginDateTime = provider.GetProperty("LastLoginDateTime", DateTime.UtcNow.Ticks);
            _previousLoginDateTime = provider.GetProperty("PreviousLoginDateTime", DateTime.UtcNow.Ticks);
            Guid = provider.GetProperty<string>("Guid");
            // Generates a GUID only when none is stored, so a value written by an earlier run is
            // left untouched.
            if (Guid.GetValueOrDefault() == null)
            {
                Guid.Value = System.Guid.NewGuid().ToString();
            }
            StandaloneLoginToken = provider.GetProperty<string>("StandaloneLoginToken");
            Udid = provider.GetProperty<string>("Udid");
            HasSeenTournamaniaStandaloneIntroScreen = provider.GetProperty("HasSeenTournamaniaStandaloneIntroScreen", false);
            CurrentServerUrl = provider.GetProperty<string>("CurrentServerUrl");
            CurrentProxyUrl = provider.GetProperty<string>("CurrentProxyUrl");
            NotificationsEnabled = provider.GetProperty<bool>("NotificationsEnabled");
            LastLoginType = provider.GetProperty("LastLoginType", LoginMode.None);
            LaunchCount = provider.GetProperty("LaunchCount", 0);
            LastRecordedRetentionDay = provider.GetProperty("LastRecordedRetentionDay", 0);
            NeedProcessCoupon = provider.GetProperty("NeedProcessCoupon", false);
            FirstCouponToken = provider.GetProperty<string>("FirstCouponToken");
            LastCollectedCouponToken = provider.GetProperty<string>("LastCollectedCouponToken");
            // This property is created directly rather than from the provider, so it is not tied
            // to any stored key.
            IsLocalDynamicConfig = new SettingProperty<bool?>();
        }
        

        /// <summary>
        /// Built from the stored ticks with the kind left unspecified, which matches the local-time
        /// default above.
        /// </summary>
        public DateTime FirstRunDate
        {
            get { return new DateTime(_firstRunDateProperty.Value); }
        }

        /// <summary>
        /// The setter stores the raw ticks whatever the Kind of the value, and the getter always
        /// labels them UTC, so callers should pass a UTC time.
        /// </summary>
        public DateTime LastLoginDateTime
        {
            get { return new DateTime(_lastLoginDateTime.Value, DateTimeKind.Utc); }
            set { _lastLoginDateTime.Value = value.Ticks; }
        }

        public DateTime PreviousLoginDateTime
        {
            get { return new DateTime(_previousLoginDateTime.Value, DateTimeKind.Utc); }
            set { _previousLoginDateTime.Value = value.Ticks; }
        }
    }
}
