/*
 * Tracking is enabled only when the raw setting is exactly 1. Values such as 0, 2 or -1 all
 * disable it.
 */
namespace BRITEVEX.Analytics.AdWords
{
    public class AdWordsTrackerSettings
    {
        private const int EnabledValue = 1;
        public readonly bool IsTrackingEnabled;

        public AdWordsTrackerSettings(int fireAdwordsPaymentConversion)
        {
            IsTrackingEnabled = fireAdwordsPaymentConversion == EnabledValue;
        }
    }
}
