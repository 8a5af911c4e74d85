/*
 * Forwards install and sale tracking to an IAdWords implementation only when the settings enable
 * it. AdWordsStub implements IAdWords with no-op methods and an empty SDK version.
 */
namespace BRITEVEX.Analytics.AdWords
{
    public class AdWordsTracker
    {
        private readonly IAdWords _adWords;
        private readonly AdWordsTrackerSettings _settings;

        public AdWordsTracker(IAdWords adWords, AdWordsTrackerSettings settings)
        {
            _adWords = adWords;
            _settings = settings;
        }

        /// <summary>
        ///     At install event
        /// </summary>
        public void TrackInstall()
        {
            // The flag is checked on each call, so while tracking is disabled the event is dropped
            // rather than queued.
            if (!_settings.IsTrackingEnabled) {
                return;
            }

            _adWords.TrackInstall();
        }

        /// <summary>
        ///     At payment event
        /// </summary>
        public void TrackPayment(double cost)
        {
            if (!_settings.IsTrackingEnabled) {
                return;
            }
            // The cost is formatted with two decimals in the current culture; for example, 4.5
            // becomes "4.50" and 3 becomes "3.00".
            _adWords.TrackSale(cost.ToString("F2"));
        }
    }

    public class AdWordsStub : IAdWords
    {
        public void TrackInstall()
        {
        }

        public void TrackSale(string value)
        {
        }

        public void Track(string id, string label, string value, bool isRepeatable)
        {
        }

        public string SdkVersion => string.Empty;
    }
}
