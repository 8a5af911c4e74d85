/*
 * Holds one flag, read at construction from the local_notifications:is_supported dynamic config
 * key and writable afterwards.
 */
using DynamicConfig;

namespace BRITEVEX.Shared.Notifications
{
    public class LocalNotificationsSettings
    {
        public bool IsLocalNotificationsSupported { get; set; }

        public LocalNotificationsSettings(IDynamicConfig dynamicConfig)
        {
            IsLocalNotificationsSupported = dynamicConfig.Get<bool>("local_notifications:is_supported");
        }
    }
}
