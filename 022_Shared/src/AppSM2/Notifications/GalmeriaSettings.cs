/*
 * Gathers the push-notification settings in one object: the two keys and the inbox flag are read
 * once from dynamic config in the constructor, and the enabled setting comes from app settings.
 */
using System;
using DynamicConfig;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.Notifications
{
    public class GalmeriaSettings
    {
        public readonly string SdkKey;
        public readonly string SecretKey;
        public readonly bool IsInboxEnabled;
        /// <summary>
        /// Holds the SettingProperty object taken from AppSettings, not a bool read at
        /// construction.
        /// </summary>
        public readonly SettingProperty<bool> NotificationsEnabled; 

        public GalmeriaSettings(AppSettings settings, IDynamicConfig dynamicConfig)
        {
            SdkKey = dynamicConfig.Get<string>("push_notifications:galmeria_sdk_key");
            SecretKey = dynamicConfig.Get<string>("push_notifications:galmeria_secret_key"); 
            IsInboxEnabled = dynamicConfig.Get<Boolean>("push_notifications:galmeria_inbox_enabled");
            NotificationsEnabled = settings.NotificationsEnabled;
        }
    }
}
