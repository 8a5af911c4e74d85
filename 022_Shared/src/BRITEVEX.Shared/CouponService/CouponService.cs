/*
 * Fetches a coupon token from a URL held in dynamic config and persists it through CouponSettings.
 * On first launch it marks processing as needed. While processing is needed and no token is held
 * in memory, it requests the URL. An empty response stops further attempts. Otherwise the response
 * is parsed as JSON whose requestParams object may hold coupon_token. A found token is stored and
 * the pending flag cleared. HTTP and parse failures only log and leave the flag set, so a later
 * call tries again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Core.Http;
using DynamicConfig;
using Newtonsoft.Json;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.CouponService
{
    public class CouponService
    {
        private const LogCategory BaseCategory = LogCategory.Network | LogCategory.Feature;

        private const string CouponTokenKey = "coupon_token";
        private const string RequestParams = "requestParams";

        private readonly HttpService _httpService;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly CouponSettings _settings;

        /// <summary>
        /// Starts as null on every run and is not loaded from the settings, so a pending flag
        /// triggers a new request even if a token was persisted.
        /// </summary>
        public string CouponToken { get; private set; }

        public CouponService( HttpService httpService, IDynamicConfig dynamicConfig, CouponSettings settings )
        {
            _httpService = httpService;
            _dynamicConfig = dynamicConfig;
            _settings = settings;
        }

        private static readonly Logger Log = LogManager.Default.GetLogger( "FirstInstallCouponService" );

        public async Task TriggerCouponAfterInstall()
        {
            // The flag is persisted, so if this first-launch request fails, later launches, where
            // FirstLaunch is false, still retry.
            if ( _settings.FirstLaunch ) _settings.NeedProcessCoupon = true;
            if ( _settings.NeedProcessCoupon && CouponToken == null )
            {
                var couponUrl = _dynamicConfig.Get<string>( "redirector:coupon_url" );
                // ConfigureAwait(false) lets the rest of this method, including the settings
                // writes, continue off the calling context.
                var responce = await _httpService.GetStringResponse( Core.Http.HttpMethod.GET, couponUrl, null, RequestPlacement.Default ).ConfigureAwait( false );
                string content;
                try
                {
                    // Failures of the request surface here; HTTP errors and any other exception
                    // are logged separately, and both return without changing the settings.
                    content = responce.GetResult();
                }
                catch( HttpRequestException ex )
                {
                    Log.Warn( BaseCategory, $"Http request to {couponUrl} failed.", ex );
                    return;
                }
                catch( Exception ex )
                {
                    Log.Warn( BaseCategory, "Couldn't get redirector coupon by HTTP.", ex );
                    return;
                }

                if ( string.IsNullOrEmpty( content ) )
                {
                    Log.Warn( BaseCategory, "Coupon couldn't be collected after first launch of application -> response is empty" );
                    ProhibitCouponTrigger();
                }
                else
                {
                    Log.Trace( BaseCategory, $"First installed launch of app with coupon: {content}" );
                    ParseCouponToken( content );
                }
            }
        }

        private void ParseCouponToken( string response )
        {
            try
            {
                var json = JsonConvert.DeserializeObject<Dictionary<string, object>>( response );
                // An empty object such as {} prohibits the trigger, clearing the flag and token;
                // it then finds no requestParams key and stops.
                if ( !json.Any() ) ProhibitCouponTrigger();
                if ( json.ContainsKey( RequestParams ) )
                {
                    // The nested value is turned back into text and parsed again as a string map.
                    // For example, {"requestParams":{"coupon_token":"abc"}} yields the token abc.
                    var requestParameters = JsonConvert.DeserializeObject<Dictionary<string, string>>( json[RequestParams].ToString() );
                    if ( requestParameters.ContainsKey( CouponTokenKey ) )
                    {
                        // A single chained assignment updates both the in-memory property and the
                        // persisted setting.
                        CouponToken = _settings.CouponToken = requestParameters[CouponTokenKey];
                        _settings.NeedProcessCoupon = false;
                    }
                }
            }
            catch( JsonException ex )
            {
                Log.Error( BaseCategory, $"CouponToken couldn't be deserialized {response}", ex );
            }
            catch( Exception ex )
            {
                Log.Error( BaseCategory, "JSON response couldn't be deserialized by unknown reason", ex );
            }
        }

        /// <summary>
        /// Public, so callers can stop future requests; the persisted token is cleared as well.
        /// </summary>
        public void ProhibitCouponTrigger()
        {
            _settings.NeedProcessCoupon = false;
            CouponToken = _settings.CouponToken = null;
        }
    }
}
