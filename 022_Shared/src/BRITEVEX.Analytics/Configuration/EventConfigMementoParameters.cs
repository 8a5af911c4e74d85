/*
 * Bundles the stored event stream config string, the last config update as a long, and an interval
 * string, all set at construction. It also carries two constant setting name strings.
 */
using SYDENOR.Common;

namespace BRITEVEX.Analytics.Configuration
{
    public class EventConfigMementoParameters
    {
        public readonly SettingProperty<string> Config;
        public readonly SettingProperty<long> LastConfigUpdate;
        public readonly string Interval;
        public const string EventStreamConfigName = "eventstreamconfig";
        public const string LastConfigUpdateDateTimeName = "lastconfigupdatedatetime";

        public EventConfigMementoParameters(SettingProperty<string> config, SettingProperty<long> lastConfigUpdate, string interval)
        {
            Config = config;
            LastConfigUpdate = lastConfigUpdate;
            Interval = interval;
        }
    }
}
