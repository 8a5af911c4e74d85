/*
 * Sends a single gclid attribution event when the install referrer carries a Google click ID.
 * SendLimitAdTracking gathers three values: whether the app launched from a deeplink, whether ad
 * tracking is allowed, and the stored install referrer. It parses the gclid and product values
 * from the referrer, then URL-encodes the referrer for the event. The event also carries the app
 * GUID, the AdWords SDK version and the package name.
 */
using Android.Content;
using EventStreaming;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Deeplinking;
using BRITEVEX.Shared.Settings;
using System.Threading.Tasks;
using Core.Http;
using BRITEVEX.Android.Common;
using BRITEVEX.Android.Common.Google;
using BRITEVEX.Shared.Analytics.AdWords;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;

namespace BRITEVEX.Android
{
    public class GooglePlatformEventStreaming : IPlatformEventStreaming
    {
        #region Fields

        private readonly Context _context;
        private readonly IEventStreaming _eventStreaming;
        private readonly DeeplinkingService _deeplinkingService;
        private readonly IAdWords _adWords;
        private readonly AppSettings _settings;
        private readonly IGooglePlayServices _googlePlayServices;

        #endregion

        #region Constructor & Destructor
        public GooglePlatformEventStreaming(Context context,
            IEventStreaming eventStreaming,
            DeeplinkingService deeplinkingService,
            IAdWords adWords,
            AppSettings settings,
            IGooglePlayServices googlePlayServices)
        {
            _context = context;
            _eventStreaming = eventStreaming;
            _deeplinkingService = deeplinkingService;
            _adWords = adWords;
            _settings = settings;
            _googlePlayServices = googlePlayServices;
        }
        #endregion
        public async Task SendLimitAdTracking()
        {
            string gclid = null;
            string targetUri = null;

            // Flags are sent as the strings "1" and "0".
            var isMadDeeplink = _deeplinkingService.DidLaunchDeeplink ? "1" : "0";

            GoogleAdvertisingIdInfo info = await _googlePlayServices.GetAdvertisingIdInfo();
            // Inverted on purpose: "1" means tracking is allowed, so limit-ad-tracking on gives
            // "0".
            var isAllowAdvTracking = info.IsLimitAdTrackingEnabled ? "0" : "1";

            // Read through InstallReferrerUtil.GetAndRemove; a null or empty result skips parsing
            // and leaves gclid null.
            var referrer = InstallReferrerUtil.GetAndRemove(_context);
            if (!string.IsNullOrEmpty(referrer))
            {
                var parsedQuery = UriUtil.ParseQueryString(referrer, false);

                if (parsedQuery.ContainsKey("gclid"))
                {
                    gclid = parsedQuery["gclid"];
                }

                if (parsedQuery.ContainsKey("product"))
                {
                    targetUri = parsedQuery["product"];
                }

                // Encoding happens after parsing, so gclid and product come from the raw referrer
                // while the event carries the encoded form.
                referrer = UriUtil.Encode(referrer, false);
            }

            // Without a non-blank gclid nothing is sent, even when a referrer or product was
            // found.
            if (!string.IsNullOrWhiteSpace(gclid))
            {
                _eventStreaming.SendEvent(new SmAndroidGclidEvent(
                    gclid,
                    referrer,
                    targetUri,
                    _settings.Guid.Value,
                    isMadDeeplink,
                    isAllowAdvTracking,
                    _adWords.SdkVersion,
                    _context.PackageName));
            }
        }
    }
}
