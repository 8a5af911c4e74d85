/*
 * Reads one integer config flag into a fixed boolean at construction.
 */
using DynamicConfig;

namespace BRITEVEX.Shared.Analytics.AdWords
{
    public class AdWordsTrackerSettings
    {
        public readonly bool IsTrackingEnabled;

        public AdWordsTrackerSettings(IDynamicConfig dynamicConfig)
        {
            // Only 1 enables tracking; 0, 2 or any other value leaves it off.
            IsTrackingEnabled = dynamicConfig.Get<int>("adwords:fire_adwords_payment_conversion") == 1;
        }
    }
}
