/*
 * Sends an installation tracking request for a logged-in session and records that it was sent.
 * TrackLogin first builds an InstallationTrackingRequest: the subclass's EnrichRequest adds its
 * own fields, then CreateRequest sets the shared client, device, identification and link fields.
 * If the session has a token, the request is posted as JSON to the subclass's ServiceAddress with
 * the token in a sessionToken header. On success, an analytics event lists the names of the fields
 * that were sent. Subclasses supply only the address and the enrichment step.
 */
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core;
using Core.Network;
using Newtonsoft.Json;
using SYDENOR.Common.Env;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.AppsFlyer;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using SYDENOR.Common;
using XLog;

namespace BRITEVEX.Shared.Analytics.InstallationTracking
{
    using RenvatraAnalytics = BRITEVEX.Analytics.RenvatraAnalytics;
    public abstract class InstallationTrackingService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("InstallationTrackingService");

        private readonly IRequestConveyor _requestConveyor;
        private readonly SessionTrackingParameters _sessionTrackingParameters;
        protected readonly IIdService IdService;
        protected readonly IAppSettings AppSettings;
        protected readonly IDeviceInfo DeviceInfo;
        private readonly IAppsFlyer _appsFlyer;
        private readonly INetworkStatusMonitor _networkStatusMonitor;
        private readonly RenvatraAnalytics _analytics;

        protected InstallationTrackingService(
            IRequestConveyor requestConveyor,
            SessionTrackingParameters sessionTrackingParameters,
            IAppSettings appSettings,
            IAppsFlyer appsFlyer,
            IIdService idService,
            IDeviceInfo deviceInfo,
            INetworkStatusMonitor networkStatusMonitor,
            RenvatraAnalytics analytics)
        {
            _requestConveyor = requestConveyor;
            _sessionTrackingParameters = sessionTrackingParameters;
            AppSettings = appSettings;
            _appsFlyer = appsFlyer;
            _analytics = analytics;

            IdService = idService;
            DeviceInfo = deviceInfo;
            _networkStatusMonitor = networkStatusMonitor;
        }

        /// <summary>
        /// Target of the tracking call; ConfigureRpc copies it and adds the session token header.
        /// </summary>
        protected abstract RpcAddress ServiceAddress { get; }

        /// <summary>
        /// Runs before the common fields are set, so a field the subclass stores under one of the
        /// common keys is replaced whenever the common value is non-empty.
        /// </summary>
        protected abstract Task EnrichRequest(InstallationTrackingRequest request);

        public async Task TrackLogin(IGameSession session, string initialLink = null)
        {
            // The request, with all its identification lookups, is built before the token check,
            // so that work runs even when sending is refused.
            InstallationTrackingRequest request = await CreateRequest(session.ClientType, initialLink).ConfigureAwait(false);

            if (string.IsNullOrEmpty(session.SessionToken))
            {
                Log.Warn("Refuse to send - no session token available.");
            }
            else
            {
                try
                {
                    // The response is ignored. The body is request.ToUniformRequest serialized
                    // with JsonConvert.SerializeObject and sent as application/json.
                    await _requestConveyor.MakeRequest<object>(ConfigureRpc(ServiceAddress, session.SessionToken), request.ToUniformRequest,
                        new RequestExecutionParams(true), JsonConvert.SerializeObject, "application/json");

                    // This is logged only after the send returns without throwing; the event lists
                    // the sent keys joined by commas, e.g. "clientType,guid,link".
                    _analytics.LogEvent(_analytics.CreateEventBuilder(
                            ES.InstallationTrackingEvent(string.Join(",", request.GetAllKeys())))
                        .ApplyFunnel("loading").Build());

                    Log.Trace("Login tracking request successfully sent.");
                }
                catch (AppException e)
                {
                    // Only AppException is caught and logged here; any other exception reaches the
                    // caller.
                    Log.Error("Failed to send login tracking request. Reason: ", e);
                }
            }
        }

        private async Task<InstallationTrackingRequest> CreateRequest(
            SYDENOR.Common.Model.ClientType client,
            string initialLink)
        {
            var request = new InstallationTrackingRequest();
            await EnrichRequest(request);

            var info = new UpdateMobileUserInfoDto();
            await IdService.FillIdentificationAsync(info);

            // A non-empty initialLink wins; otherwise the stored SessionTracking link setting is
            // used.
            var link = string.IsNullOrEmpty(initialLink) ? _sessionTrackingParameters.Link.Value : initialLink;

            request.SetField("clientType", client.ToClientTypeName());
            request.SetField("guid", AppSettings.Guid.Value);
            request.SetField("idForAdvertiser", info.IdForAdvertiser);
            request.SetField("link", link);
            // Unknown link types map to an empty string, which SetField drops, so no linkType
            // field is sent for them.
            request.SetField("linkType", ToInfraLinkType(_sessionTrackingParameters.LinkType.Value));
            request.SetField("appsflyerId", _appsFlyer.AppsFlyerId);
            request.SetField("deviceName", DeviceInfo.DeviceName);
            request.SetField("deviceModelName", DeviceInfo.Model);
            request.SetField("deviceManufacturerName", DeviceInfo.Manufacturer);
            request.SetField("osName", DeviceInfo.OsName);
            request.SetField("osVersion", DeviceInfo.OsVersion);
            request.SetField("carrier", DeviceInfo.Carrier);
            request.SetField("ouid", info.OUid);
            // Local time with its UTC offset, formatted with the invariant culture so the device
            // locale cannot change the layout.
            request.SetField("clientTime", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture));
            // bool.ToString gives "True" or "False", so this field is always present.
            request.SetField("wifi", (_networkStatusMonitor.Status.Connection == NetworkConnection.Wifi).ToString());

            return request;
        }

        /// <summary>
        /// Builds a copy of the address that carries the given token in a sessionToken header; the
        /// remaining positional arguments are fixed.
        /// </summary>
        private static RpcAddress ConfigureRpc(RpcAddress address, string token)
        {
            var headerMap = new Dictionary<string, string> { { "sessionToken", token } };

            return new RpcAddress(address.ServerCommunicator, address.RpcMethod, address.RequestPlacement, address.HttpMethod,
                true, true, false, default(TimeSpan), false, headerMap);
        }

        private static string ToInfraLinkType(string type)
        {
            // Matching is case-sensitive: only the exact spellings below are mapped.
            switch (type)
            {
                case "deepLink": return "DeepLink";
                case "deferredDeepLink": return "DeferredDeepLink";
                default: return string.Empty;
            }
        }
    }
}
