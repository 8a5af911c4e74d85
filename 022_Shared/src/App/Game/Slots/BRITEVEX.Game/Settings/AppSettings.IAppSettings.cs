/*
 * Exposes the app's stored settings through IAppSettings as SYDENOR SettingProperty objects. Each
 * such property is created once per setting name and cached in _shown. It is joined to the
 * provider-backed stored property, so a change on either side is copied to the other. Interface
 * setters replace the cached property with the caller's one, joined the same way.
 * DidResourceResolutionChange and LastConnectedNetworkStatus live only in fields of this instance
 * and never reach the provider.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Common.Model;
using Core.Network;
using ContractsLoginMode = BRITEVEX.Contracts.Session.LoginMode;

namespace BRITEVEX.Shared.Settings
{
    public partial class AppSettings : IAppSettings
    {
        private readonly ApplicationSettingsProvider _provider;
        /// <summary>
        /// Keyed by setting name. The values are boxed SettingProperty&lt;T&gt; of differing T, so
        /// each name must always be used with the same T; otherwise the cast in Shown throws
        /// InvalidCastException.
        /// </summary>
        private readonly Dictionary<string, object> _shown = new Dictionary<string, object>();
        private bool _didResourceResolutionChange;
        private NetworkStatus _lastConnectedNetworkStatus;

        /// <summary>
        /// Returns the cached joined property for the name, creating and joining it on first
        /// access. On later calls the stored argument is ignored, although callers still build it
        /// each time.
        /// </summary>
        private global::SYDENOR.Common.SettingProperty<T> Shown<T>(string name, SettingProperty<T> stored)
        {
            object shown;
            if (!_shown.TryGetValue(name, out shown))
            {
                shown = Join(new global::SYDENOR.Common.SettingProperty<T>(), stored);
                _shown[name] = shown;
            }
            return (global::SYDENOR.Common.SettingProperty<T>)shown;
        }

        /// <summary>
        /// Unlike Shown, this always replaces the cache entry. Afterwards the getter for the same
        /// name returns the property the setter received.
        /// </summary>
        private void Show<T>(string name, global::SYDENOR.Common.SettingProperty<T> shown, SettingProperty<T> stored)
        {
            _shown[name] = Join(shown, stored);
        }

        /// <summary>
        /// When both sides hold a value, the shown one wins and overwrites stored; a shown side
        /// without a value takes the stored value. For example, stored "abc" joined with an empty
        /// shown property gives a shown property reading "abc". The two ValueChanged subscriptions
        /// then keep both sides in step from this point on.
        /// </summary>
        private static global::SYDENOR.Common.SettingProperty<T> Join<T>(global::SYDENOR.Common.SettingProperty<T> shown, SettingProperty<T> stored)
        {
            if (shown.HasValue)
            {
                stored.Value = shown.Value;
            }
            else if (stored.HasValue)
            {
                shown.Value = stored.Value;
            }
            shown.ValueChanged += value => stored.Value = value;
            stored.ValueChanged += value => shown.Value = value;
            return shown;
        }

        private SettingProperty<T> Stored<T>(string name)
        {
            return _provider.GetProperty<T>(name);
        }

        private SettingProperty<T> Stored<T>(string name, T defaultValue)
        {
            return _provider.GetProperty(name, defaultValue);
        }

        global::SYDENOR.Common.SettingProperty<string> IAppSettings.Guid
        {
            get { return Shown(nameof(Guid), Guid); }
            set { Show(nameof(Guid), value, Guid); }
        }

        global::SYDENOR.Common.SettingProperty<string> IAppSettings.SecureGuid
        {
            // The stored SecureGuid is requested with the current Guid value as its default,
            // rather than a fixed default like the other settings.
            get { return Shown("SecureGuid", Stored("SecureGuid", Guid.GetValueOrDefault())); }
            set { Show("SecureGuid", value, Stored("SecureGuid", Guid.GetValueOrDefault())); }
        }

        global::SYDENOR.Common.SettingProperty<string> IAppSettings.Udid => Shown(nameof(Udid), Udid);

        global::SYDENOR.Common.SettingProperty<bool> IAppSettings.HasSeenTournamaniaStandaloneIntroScreen =>
            Shown(nameof(HasSeenTournamaniaStandaloneIntroScreen), HasSeenTournamaniaStandaloneIntroScreen);

        global::SYDENOR.Common.SettingProperty<string> IAppSettings.CurrentServerUrl => Shown(nameof(CurrentServerUrl), CurrentServerUrl);

        global::SYDENOR.Common.SettingProperty<bool> IAppSettings.NotificationsEnabled => Shown(nameof(NotificationsEnabled), NotificationsEnabled);

        global::SYDENOR.Common.SettingProperty<string> IAppSettings.LastLoginUserId => Shown("LastLoginUserId", Stored("LastLoginUserId", string.Empty));

        global::SYDENOR.Common.SettingProperty<string> IAppSettings.LastLoginSessionId => Shown("LastLoginSessionId", Stored("LastLoginSessionId", string.Empty));

        global::SYDENOR.Common.SettingProperty<int> IAppSettings.LaunchCount => Shown(nameof(LaunchCount), LaunchCount);

        global::SYDENOR.Common.SettingProperty<int> IAppSettings.LastRecordedRetentionDay => Shown(nameof(LastRecordedRetentionDay), LastRecordedRetentionDay);

        global::SYDENOR.Common.SettingProperty<bool> IAppSettings.NeedProcessCoupon => Shown(nameof(NeedProcessCoupon), NeedProcessCoupon);

        global::SYDENOR.Common.SettingProperty<string> IAppSettings.FirstCouponToken => Shown(nameof(FirstCouponToken), FirstCouponToken);

        global::SYDENOR.Common.SettingProperty<string> IAppSettings.LastCollectedCouponToken => Shown(nameof(LastCollectedCouponToken), LastCollectedCouponToken);

        global::SYDENOR.Common.SettingProperty<int> IAppSettings.ResourceResolution => Shown("ResourceResolution", Stored<int>("ResourceResolution"));

        global::SYDENOR.Common.SettingProperty<bool> IAppSettings.OSDialogWasShownInPreviousSession =>
            Shown("OSDialogWasShownInPreviousSession", Stored("OSDialogWasShownInPreviousSession", false));

        global::SYDENOR.Common.SettingProperty<string> IAppSettings.CustomResolution => Shown("CustomResolution", Stored("CustomResolution", string.Empty));

        global::SYDENOR.Common.SettingProperty<bool> IAppSettings.HasUserEverLoggedIn => Shown("HasUserEverLoggedIn", Stored("HasUserEverLoggedIn", false));

        global::SYDENOR.Common.SettingProperty<bool> IAppSettings.UseRegularAppSecret => Shown("UseRegularAppSecret", Stored("UseRegularAppSecret", false));

        ContractsLoginMode IAppSettings.LastLoginType
        {
            get { return LastLoginType.Value; }
            // Converts the contracts login mode to the model form before storing; the getter hands
            // back the stored value directly.
            set { LastLoginType.Value = value.ToModelLoginMode(); }
        }

        /// <summary>
        /// A LaunchCount of 0 (never set) or 1 counts as the first launch; 2 or more does not.
        /// </summary>
        bool IAppSettings.IsFirstLaunch => LaunchCount.GetValueOrDefault() <= 1;

        bool IAppSettings.DidResourceResolutionChange
        {
            // Held in a field rather than in the provider, so the flag lasts only as long as this
            // AppSettings instance.
            get { return _didResourceResolutionChange; }
            set { _didResourceResolutionChange = value; }
        }

        bool IAppSettings.HasUserAlreadyLoggedIn
        {
            get { return HasUserAlreadyLoggedIn; }
            set { HasUserAlreadyLoggedIn = value; }
        }

        bool IAppSettings.HasUserAlreadyOpenedArena
        {
            get { return HasUserAlreadyOpenedArena; }
            set { HasUserAlreadyOpenedArena = value; }
        }

        bool IAppSettings.HasSeenTournamaniaMaintenancePopup
        {
            get { return HasSeenTournamaniaMaintenancePopup; }
            set { HasSeenTournamaniaMaintenancePopup = value; }
        }

        global::SYDENOR.Common.SettingProperty<bool?> IAppSettings.IsLocalDynamicConfig
        {
            get { return Shown(nameof(IsLocalDynamicConfig), IsLocalDynamicConfig); }
            set { Show(nameof(IsLocalDynamicConfig), value, IsLocalDynamicConfig); }
        }

        NetworkStatus IAppSettings.LastConnectedNetworkStatus
        {
            // Like DidResourceResolutionChange, this is kept only in memory for this instance.
            get { return _lastConnectedNetworkStatus; }
            set { _lastConnectedNetworkStatus = value; }
        }
    }
}
