/*
 * Keeps the campaign and link parameters a session started with, and reports them. Launch data
 * from RootEventAggregator.DataReceived goes to HandleData. HandleData logs the data, rebuilds the
 * link from it and the configured URL schema, applies fixed values for known push message types,
 * and stores the result in SessionTrackingParameters. FillAuthenticationRequest copies the stored
 * values into an authentication request. LogParams runs installation tracking for the session,
 * then logs a login tracking event with the stored values and device identification. SetParams and
 * RemoveParams overwrite the stored values directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Core.Http;
using Core.Events;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using DynamicConfig;
using SYDENOR.Common.Dal.Model.CustomRequestEntry;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.AppsFlyer;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Analytics.SessionTracking;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Analytics.InstallationTracking;
using BRITEVEX.Shared.Notifications;
using XLog;
using LogLevel = XLog.LogLevel;

namespace BRITEVEX.Shared.Analytics {
    public class SessionTrackingService : IDisposable {
        private readonly SessionTrackingParameters _parameters;
        private readonly RootEventAggregator _rootEventAggregator;
        private readonly BRITEVEX.Analytics.RenvatraAnalytics _analytics;
        private readonly string _urlSchema;
        private readonly IUserAgentProvider _userAgentProvider;
        private readonly IIdService _idService;
        private readonly IAppsFlyer _appsFlyer;
        /// <summary>
        /// Lazy, so the installation tracking service is created on the first LogParams call.
        /// </summary>
        private readonly Lazy<InstallationTrackingService> _installationTracking;

        private static readonly Logger Log = LogManager.Default.GetLogger("SessionTrackingService");

        #region Static

        /// <summary>
        /// Sent as ch when campaign fields exist but ch itself is empty.
        /// </summary>
        private const string NoneKey = "none";

        #endregion

        public SessionTrackingService(SessionTrackingParameters parameters, RootEventAggregator rootEventAggregator
            , BRITEVEX.Analytics.RenvatraAnalytics analytics, IDynamicConfig dynamicConfig, IUserAgentProvider userAgentProvider
            , IIdService idService, IAppsFlyer appsFlyer, Lazy<InstallationTrackingService> installationTracking) {
            _parameters = parameters;
            _rootEventAggregator = rootEventAggregator;
            _analytics = analytics;
            _userAgentProvider = userAgentProvider;
            _idService = idService;
            _appsFlyer = appsFlyer;
            _installationTracking = installationTracking;

            // Read once here and kept for every later LinkWithSchemaFromDict call.
            _urlSchema = dynamicConfig.Get<string>("other:url_schema");

            // Paired with the Unsubscribe in Dispose.
            rootEventAggregator.DataReceived.SubscribeWithReplay(HandleData);
        }

        public void FillAuthenticationRequest(UniformRequest request) {
            // Campaign fields go in only when at least one of the eight is set; empty fields other
            // than ch are passed as they are.
            if (!_parameters.IsAllEmpty()) {
                request.WithField("ch", !string.IsNullOrEmpty(_parameters.Ch.Value) ? _parameters.Ch.Value : NoneKey);
                request.WithField("src", _parameters.Src.Value);
                request.WithField("cmp", _parameters.Cmp.Value);
                request.WithField("afp", _parameters.Afp.Value);
                request.WithField("crt", _parameters.Crt.Value);
                request.WithField("p1", _parameters.P1.Value);
                request.WithField("p2", _parameters.P2.Value);
                request.WithField("p3", _parameters.P3.Value);
            }

            // Link fields are added only as a pair, and the type goes out under the key
            // "link_type" although it is stored as linkType.
            if (!string.IsNullOrWhiteSpace(_parameters.Link) && !string.IsNullOrWhiteSpace(_parameters.LinkType)) {
                request.WithField("link", _parameters.Link.Value);
                request.WithField("link_type", _parameters.LinkType.Value);
            }
        }

        /// <summary>
        /// Order matters: identification is filled first, then installation tracking is awaited,
        /// and only then is the login event logged. An exception escaping TrackLogin skips the
        /// event.
        /// </summary>
        public async Task LogParams(SessionCredential sessionCredential, IGameSession gameSession) {
            var userAgent = await _userAgentProvider.GetUserAgent();
            var identification = new UpdateMobileUserInfoDto();
            await _idService.FillIdentificationAsync(identification).ConfigureAwait(false);

            await _installationTracking.Value.TrackLogin(gameSession);

            // Missing stored values are passed through GetValueOrDefault; the credential type goes
            // as its integer value.
            _analytics.LogEvent(_analytics.CreateEventBuilder(
                ES.LoginTrackingEvent(
                    _parameters.Ch.GetValueOrDefault(), _parameters.Src.GetValueOrDefault(), _parameters.Cmp.GetValueOrDefault(), _parameters.Afp.GetValueOrDefault(), _parameters.Crt.GetValueOrDefault(),
                    _parameters.P1.GetValueOrDefault(), _parameters.P2.GetValueOrDefault(), _parameters.P3.GetValueOrDefault(), _parameters.Link.GetValueOrDefault(), _parameters.LinkType.GetValueOrDefault(),
                    identification.Carrier, userAgent, identification.PackageSpecificToken,
                    ((int)sessionCredential.CredentialType).ToString(), sessionCredential.CredentialValue, _appsFlyer.AppsFlyerId, _appsFlyer.AppsFlyerSdk)
            ).ApplyFunnel("loading").ApplyTimer("loading").Build());
        }

        public void Dispose() {
            _rootEventAggregator.DataReceived.Unsubscribe(HandleData);
        }

        public void SetParams(SessionTrackingInfo info) {
            SetParamsInternal(info);
        }

        /// <summary>
        /// isRemove lets the empty info past the IsAllEmpty guard, so every stored field is
        /// overwritten with the values of SessionTrackingInfo.Empty.
        /// </summary>
        public void RemoveParams() {
            SetParamsInternal(SessionTrackingInfo.Empty, true);
        }

        /// <summary>
        /// Each batch of launch data is logged in full before any field is read.
        /// </summary>
        private void HandleData(Dictionary<string, string> dict) {
            _analytics.LogEvent(_analytics.CreateEventBuilder(SessionTrackingEvents.InitialTrackingEvent(dict))
                .ApplyFunnel("loading")
                .ApplyTimer("loading")
                .Build());

            // set data from params or link
            var ch = dict.GetWithDefault("ch");
            var src = dict.GetWithDefault("src");
            var cmp = dict.GetWithDefault("cmp");
            var afp = dict.GetWithDefault("afp");
            var crt = dict.GetWithDefault("crt");
            var p1 = dict.GetWithDefault("p1");
            var p2 = dict.GetWithDefault("p2");
            var p3 = dict.GetWithDefault("p3");
            var link = dict.GetWithDefault("link");
            var linkType = dict.GetWithDefault("linkType");

            // Every entry except link and linkType, messagetype included, becomes part of the
            // rebuilt link.
            link = LinkWithSchemaFromDict(dict.Where(d =>
                d.Key != "link" && d.Key != "linkType").ToDictionary(d => d.Key, d => d.Value), link, _urlSchema);

            var messageType = dict.GetWithDefault("messagetype");
            int mType;
            // Only a numeric messagetype triggers the push overrides below; an absent or
            // non-numeric one leaves the values from the data.
            if (messageType != null && int.TryParse(messageType, out mType)) {
                Log.Info(LogCategory.Application, $"Message Type = {mType}");
                switch ((LocalMessageTypes)mType) {
                    case LocalMessageTypes.CollectSpecialBonusNow:
                        ch = "push_mobile";
                        src = "internal_hourly";
                        cmp = "bonus_collectors";
                        afp = "3256";
                        break;
                    case LocalMessageTypes.CollectStarDiceBonusNow:
                        ch = "push_mobile";
                        src = "boosted_hourly";
                        cmp = "dice_collectors";
                        afp = "3256";
                        break;
                    case LocalMessageTypes.PlayLottoBonus:
                    case LocalMessageTypes.LastChancePlayLottoBonus:
                        ch = "push_mobile";
                        src = "internal_lotto";
                        cmp = "bonus_collectors";
                        afp = "3256";
                        break;
                    case LocalMessageTypes.BoosterTakeAdvantage:
                        ch = "push_mobile";
                        src = "internal_booster";
                        cmp = "purchase_booster";
                        afp = "3256";
                        break;
                    // An unknown numeric type clears ch and afp but keeps src and cmp from the
                    // data, which also stops ExtendLinkWithParams from changing the link.
                    default:
                        ch = null;
                        afp = null;
                        break;
                }

                // For CollectSpecialBonusNow, the result is link +
                // "&ch=push_mobile&afp=3256&src=internal_hourly&cmp=bonus_collectors".
                link = ExtendLinkWithParams(link, ch, afp, src, cmp);
            }

            var info = new SessionTrackingInfo(ch, src, cmp, afp, crt, p1, p2, p3, link, linkType);
            SetParamsInternal(info);
        }

        private static string LinkWithSchemaFromDict(Dictionary<string, string> data, string dataString, string schema) {
            bool isValidUrl = false;
            if (!string.IsNullOrWhiteSpace(dataString)) {
                isValidUrl = UriUtil.IsValidUrl(dataString);
            }

            if (data == null || data.Count == 0) {
                // With no other entries, a valid link is returned as is, and anything else is
                // replaced by the bare schema.
                return isValidUrl ? dataString : schema;
            }

            var sb = new StringBuilder(isValidUrl ? dataString + "&" : schema + "?");
            // Keys are unique, so comparing with the last key puts "&" between entries but not
            // after the final one.
            var last = data.Last().Key;
            foreach (var entry in data) {
                sb.Append(entry.Key + "=" + entry.Value);
                if (last != entry.Key) {
                    sb.Append("&");
                }
            }

            return sb.ToString();
        }

        private static string ExtendLinkWithParams(string link, string ch, string afp, string src, string cmp) {
            // Both ch and afp must be non-blank. src and cmp are appended even when null, giving
            // for example "&src=&cmp=".
            if (!string.IsNullOrWhiteSpace(ch) && !string.IsNullOrWhiteSpace(afp)) {
                var sb = new StringBuilder(link);
                sb.Append("&ch=" + ch);
                sb.Append("&afp=" + afp);
                sb.Append("&src=" + src);
                sb.Append("&cmp=" + cmp);
                return sb.ToString();
            }

            return link;
        }

        private void SetParamsInternal(SessionTrackingInfo info, bool isRemove = false) {
            // Only the first four fields are logged.
            Log.Info(LogCategory.Application | LogCategory.Init, $"Set params {info.Ch}, {info.Src}, {info.Cmp}, {info.Afp}, ...");

            // An all-empty info is ignored unless it comes from RemoveParams, so launch data
            // without tracking values keeps what was stored before.
            if (info.IsAllEmpty && !isRemove) {
                return;
            }

            _parameters.Ch.Value = info.Ch;
            _parameters.Src.Value = info.Src;
            _parameters.Cmp.Value = info.Cmp;
            _parameters.Afp.Value = info.Afp;
            _parameters.Crt.Value = info.Crt;
            _parameters.P1.Value = info.P1;
            _parameters.P2.Value = info.P2;
            _parameters.P3.Value = info.P3;
            _parameters.Link.Value = info.Link;
            _parameters.LinkType.Value = info.LinkType;
        }
    }
}
