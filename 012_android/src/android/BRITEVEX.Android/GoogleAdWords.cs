/*
 * Reports AdWords conversions through the Google conversion-tracking SDK, using the conversion ID
 * and labels from the settings. The constructor turns off the SDK's automated usage reporting.
 * Sales go through Track with the configured sale label, and installs are not reported at all.
 * Track logs every attempt and catches any exception, so a failed report is only logged.
 */
using XLog;
using Android.Content;
using BRITEVEX.Shared.Analytics.AdWords;
using Com.Google.Ads.Conversiontracking;

namespace BRITEVEX.Android
{
    public class GoogleAdWords : IAdWords
    {
        #region Fields

        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(GoogleAdWords));

        private readonly Context _context;
        private readonly GoogleAdWordsSettings _settings;

        #endregion

        #region Properties and Events

        public string SdkVersion => "telrania-sdk-a-v2.2.1";

        #endregion

        #region Constructor & Destructor

        public GoogleAdWords(Context context, GoogleAdWordsSettings settings)
        {
            _context = context;
            _settings = settings;

            // Runs once per instance, before any conversion can be reported through it.
            AdWordsAutomatedUsageReporter.DisableAutomatedUsageReporting(_context, _settings.ConversionId);
        }

        #endregion

        #region IAdWords implementation

        /// <summary>
        /// Does nothing, so no install conversion is sent from this class.
        /// </summary>
        public void TrackInstall()
        {
        }

        public void TrackSale(string value)
        {
            // Uses the configured conversion ID and sale label, with isRepeatable set to true, so
            // each sale is reported.
            Track(_settings.ConversionId, _settings.SaleLabel, value,   true);
        }

        public void Track(string id, string label, string value, bool isRepeatable)
        {
            // The SDK call is wrapped so that a failure is logged and does not reach the caller.
            try
            {
                Log.Info($"Tracking GoogleAdWords converstion [id: {id}, label: {label}, value: {value}]");
                AdWordsConversionReporter.ReportWithConversionId(_context, id, label, value, isRepeatable);
            }
            catch (System.Exception e)
            {
                Log.Error("Tracking GoogleAdwords conversion is failed", e);
            }
        }
        #endregion
    }
}
