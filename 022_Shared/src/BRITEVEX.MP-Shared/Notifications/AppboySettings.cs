/*
 * Gathers push settings from dynamic config: the SDK key and sender id strings, plus a
 * NotificationsEnabled property. That property is the shared app setting when
 * push_notifications:is_supported is true; otherwise it is a separate property created with false,
 * so writes to it leave the app setting untouched.
 */
using Core;
using Newtonsoft.Json;
using XLog;
using SYDENOR.Common;
using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Shared.Notifications
{
    public class AppboySettings
    {
        public readonly string SdkKey;
        public readonly string SenderId;

        public SYDENOR.Common.SettingProperty<bool> NotificationsEnabled { get; }

        public AppboySettings(
            IAppSettings settings,
            DynamicConfig.IDynamicConfig dynamicConfig)
        {
            SdkKey = dynamicConfig.Get<string>("push_notifications:appboy_sdk_key");
            SenderId = dynamicConfig.Get<string>("push_notifications:appboy_sender_id");

            NotificationsEnabled = dynamicConfig.Get<bool>("push_notifications:is_supported")
                ? settings.NotificationsEnabled
                : new SYDENOR.Common.SettingProperty<bool>(false);
        }
    }
}
