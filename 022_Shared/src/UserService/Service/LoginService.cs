/*
 * Logs a user in through one of three registrations (device, One or Facebook) and refreshes an
 * existing session. Each login first asks the matching registration service for a login token. It
 * then posts that token to the login endpoint together with the client type resolved for the
 * login's social platform, the client version, a time zone string and an empty extra-data map. The
 * session and refresh tokens in the reply become a new UserSession. Refresh fills the same shared
 * fields, sends the session's refresh token instead and posts to the refresh endpoint.
 */
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using Newtonsoft.Json;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Env;
using SYDENOR.Common.Model;
using BRITEVEX.Arena.Bootstrap;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.UserService.Api.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LoginMode = BRITEVEX.Contracts.Session.LoginMode;

namespace BRITEVEX.Shared.UserService.Service
{
    public class LoginService : ILoginService
    {
        /// <summary>
        /// Both endpoints are fixed for the class and differ only in their path.
        /// </summary>
        private static readonly RpcAddress LoginRpc = new RpcAddress(ServerCommunicator.LoginService, "login", RequestPlacement.Body, HttpMethod.POST, UserServiceUtils.CreateDefaultHeaders());
        private static readonly RpcAddress RefreshRpc = new RpcAddress(ServerCommunicator.LoginService, "refresh", RequestPlacement.Body, HttpMethod.POST, UserServiceUtils.CreateDefaultHeaders());

        private readonly IMobileRegistrationService _mobileRegistrationService;
        private readonly IOneRegistrationService _oneRegistrationService;
        private readonly IFbRegistrationService _fbRegistrationService;
        private readonly IDeviceInfo _deviceInfo;
        private readonly IRequestConveyor _requestConveyor;
        private readonly UserServiceFeatureFilter _featureFilter;
        private readonly IClientTypeResolver _clientTypeResolver;

        public LoginService(
          IMobileRegistrationService registrationService,
          IOneRegistrationService oneRegistrationService,
          IFbRegistrationService fbRegistrationService,
          IDeviceInfo deviceInfo,
          IRequestConveyor requestConveyor,
          UserServiceFeatureFilter featureFilter,
          IClientTypeResolver clientTypeResolver)
        {
            _mobileRegistrationService = registrationService;
            _oneRegistrationService = oneRegistrationService;
            _fbRegistrationService = fbRegistrationService;
            _deviceInfo = deviceInfo;
            _requestConveyor = requestConveyor;
            _featureFilter = featureFilter;
            _clientTypeResolver = clientTypeResolver;
        }

        /// <summary>
        /// Reports the result of UserServiceFeatureFilter's device rollout check; the login methods
        /// here do not consult it.
        /// </summary>
        public bool IsFeatureEnabled => _featureFilter.IsFeatureEnabled;

        public async Task<UserSession> LoginMobile()
        {
            RegisterResponse registrationResult = await _mobileRegistrationService.Register();
            // The device registration's login token is sent under the Standalone platform, which
            // decides the client type reported to the server.
            return await MakeLoginRequest(registrationResult.loginToken, LoginMode.Standalone.SocialPlatform);
        }

        public async Task<UserSession> LoginOneConnect(string acceessToken)
        {
            RegisterResponse registrationResult = await _oneRegistrationService.Register(acceessToken);
            return await MakeLoginRequest(registrationResult.loginToken, LoginMode.OneConnect.SocialPlatform);
        }

        public async Task<UserSession> LoginSocial(string id, string accessToken)
        {
            RegisterResponse registrationResult = await _fbRegistrationService.Register(accessToken);
            return await MakeLoginRequest(registrationResult.loginToken, LoginMode.Facebook.SocialPlatform);
        }

        public async Task<UserSession> Refresh(GameSession gameSession)
        {
            // Refresh resolves the client type for the Standalone platform, whichever login
            // created the session.
            ClientType clientType = _clientTypeResolver.Resolve(LoginMode.Standalone.SocialPlatform);
            var request = CreateRefreshRequest(clientType, gameSession.UserSession.RefreshToken);
            var response = (await _requestConveyor.MakeRequestSafe<LoginResponse>(RefreshRpc, () => request, new RequestExecutionParams(), JsonConvert.SerializeObject, "application/json").ConfigureAwait(false)).Data;
            // The returned session holds the refresh token from this reply, not the one that was
            // sent.
            return new UserSession(response.sessionToken, response.refreshToken);
        }

        private async Task<UserSession> MakeLoginRequest(string loginToken, SocialPlatform socialPlatform)
        {
            // The using block closes the tracked LoadingTimeTracker period when the request
            // finishes or throws.
            using (LoadingTimeTracker.TrackTimePeriod(LoadingTimeTracker.LoginServiceMakeLoginRequest))
            {
                ClientType clientType = _clientTypeResolver.Resolve(socialPlatform);
                var request = CreateLoginRequest(clientType, loginToken);
                var response = (await _requestConveyor.MakeRequestSafe<LoginResponse>(LoginRpc, () => request, new RequestExecutionParams(), JsonConvert.SerializeObject, "application/json").ConfigureAwait(false)).Data;
                return new UserSession(response.sessionToken, response.refreshToken);
            }
        }

        private LoginRequest CreateLoginRequest(ClientType clientType, string loginToken)
        {
            LoginRequest request = new LoginRequest();
            FillServiceRequest(request, clientType);
            request.loginToken = loginToken;
            return request;
        }

        private RefreshRequest CreateRefreshRequest(ClientType clientType, string refreshToken)
        {
            RefreshRequest request = new RefreshRequest();
            FillServiceRequest(request, clientType);
            request.refreshToken = refreshToken;
            return request;
        }

        private void FillServiceRequest(LoginServiceRequest request, ClientType clientType)
        {
            // The offset is cast to a whole number of hours. A plus sign is added only for zero or
            // positive values, since a negative number prints its own minus: 2 gives UTC+2, 0
            // gives UTC+0 and -5 gives UTC-5.
            int timeZoneHours = (int)_deviceInfo.TimeZoneOffset;
            string plusSign = timeZoneHours >= 0 ? "+" : String.Empty;
            request.timeZone = "UTC" + plusSign + timeZoneHours;
            request.clientType = ClientTypeToNameConverter.ToClientTypeName(clientType);
            request.clientVersion = _deviceInfo.ApplicationVersion;
            // Extra data is always sent as an empty map rather than left null.
            request.additionalData = new Dictionary<string, string>();
        }
    }
}
