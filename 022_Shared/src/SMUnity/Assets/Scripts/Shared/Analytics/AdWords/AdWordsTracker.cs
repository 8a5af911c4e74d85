/*
 * Forwards install and payment conversions to an IAdWords implementation, but only while the
 * injected settings report tracking as enabled; otherwise both calls return without doing
 * anything.
 */
namespace BRITEVEX.Shared.Analytics.AdWords
{
    public class AdWordsTracker
    {
        #region Injected

        private readonly IAdWords _adWords;
        private readonly AdWordsTrackerSettings _settings;

        #endregion

        public AdWordsTracker(IAdWords adWords, AdWordsTrackerSettings settings)
        {
            _adWords = adWords;
            _settings = settings;
        }

        public void TrackInstall()
        {
            if (!_settings.IsTrackingEnabled)
            {
                return;
            }

            _adWords.TrackInstall();
        }

        public void TrackPayment(double cost)
        {
            if (!_settings.IsTrackingEnabled)
            {
                return;
            }

            // "F2" keeps two decimals and follows the current culture, so 4.999 becomes "5.00" and
            // 4.5 becomes "4.50".
            _adWords.TrackSale(cost.ToString("F2"));
        }
    }
}
