/*
 * Reads a key string from dynamic config once, at construction, into a read-only field.
 */
using DynamicConfig;

namespace BRITEVEX.Shared.Analytics.AppsFlyer
{
    public class AppsFlyerSettings
    {
        public readonly string AppsFlyerKey;

        public AppsFlyerSettings(IDynamicConfig config)
        {
            AppsFlyerKey = config.Get<string>("apps_flyer:apps_flyer_key");
        }
    }
}
