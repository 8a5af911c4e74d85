/*
 * Registers and logs in players against the user service and merges accounts. StandaloneRegister
 * posts device identifiers to a platform-specific endpoint and stores the returned login token in
 * settings; StandaloneLogin later exchanges that token through Login. Social and OneConnect logins
 * first register an access token to obtain a login token and then call Login, and the OneConnect
 * one is kept for MergeOneConnectWithFacebook. Login derives session fields and the user id from
 * the returned JWT session token.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using Core.Http;
using SYDENOR.Common.Env;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Analytics.SessionTracking;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.Settings;
using UserServiceDto = BRITEVEX.Shared.UserService.Api.Dto;
using Response = ApiCommunication.Network;

namespace BRITEVEX.Shared.API
{
    public class AuthenticationApi : ApiBase
    {
        /// <summary>
        /// User service calls go through a composite of the LoginService and Main communicators;
        /// MergeRpc uses the FbRegistrationService communicator instead.
        /// </summary>
        private static readonly SYDENOR.Common.Dal.Communicators.ServerCommunicator UserServiceCommunicator =
            new SYDENOR.Common.Dal.Communicators.CompositeServerCommunicator(Communicators.ServerCommunicator.LoginService, Communicators.ServerCommunicator.Main);

        /// <summary>
        /// These addresses and their default headers are built once when the class is first used
        /// and are shared by all instances.
        /// </summary>
        private static readonly RpcAddress LoginRpc = new RpcAddress(UserServiceCommunicator, "login",
            RequestPlacement.Body, HttpMethod.POST, UserService.Service.UserServiceUtils.CreateDefaultHeaders());

        private static readonly RpcAddress FbRegisterRpc = new RpcAddress(UserServiceCommunicator,
            "registration/mobile/accesstoken", RequestPlacement.Body, HttpMethod.POST, UserService.Service.UserServiceUtils.CreateDefaultHeaders());

        private static readonly RpcAddress OneRegisterRpc = new RpcAddress(UserServiceCommunicator,
            "registration", RequestPlacement.Body, HttpMethod.POST, UserService.Service.UserServiceUtils.CreateDefaultHeaders());

        private static readonly RpcAddress MergeRpc = new RpcAddress(Communicators.ServerCommunicator.FbRegistrationService,
            "registration/mobile/merge", RequestPlacement.Body, HttpMethod.POST, UserService.Service.UserServiceUtils.CreateDefaultHeaders());

        private readonly AppSettings _appSettings;
        private readonly IIdService _idService;
        private readonly IDeviceInfo _deviceInfo;
        private readonly SessionTrackingService _sessionTrackingService;
        private readonly SessionTrackingSettings _sessionTrackingSettings;

        /// <summary>
        /// Set only by OneConnectLogin and held per instance; while it is null,
        /// MergeOneConnectWithFacebook returns without sending anything.
        /// </summary>
        private string _oneConnectLoginToken;

        public AuthenticationApi(ApiRequestManager apiRequestManager, AppSettings appSettings, IIdService idService, IDeviceInfo deviceInfo,
            IAesHelper aesHelper, SessionTrackingService sessionTrackingService, SessionTrackingSettings sessionTrackingSettings)
            : base(apiRequestManager)
        {
            _appSettings = appSettings;
            _idService = idService;
            _deviceInfo = deviceInfo;
            _sessionTrackingService = sessionTrackingService;
            _sessionTrackingSettings = sessionTrackingSettings;
        }

        public async Task<Response.UniformResponse<RegisterResponse>> StandaloneRegister()
        {
            var identification = new UpdateMobileUserInfoDto();
            // Device identifiers are filled into the DTO before the request copies them.
            await _idService.FillIdentificationAsync(identification).ConfigureAwait(false);

            var request = new StandaloneRegisterRequest
            {
                clientTypeName = ClientTypeName(_deviceInfo.StandaloneClientType),
                guid = _appSettings.Guid.Value,
                udid = identification.Udid,
                idForAdvertiser = identification.IdForAdvertiser,
                androidId = identification.AndroidId,
                serialNumber = identification.AndroidId,
                idForVendor = identification.IdForVendor,
                macAddress = identification.MacAddress
            };
            // Session tracking fields join the request only when settings allow it.
            if (_sessionTrackingSettings.IsSessionTrackingAllowed)
            {
                _sessionTrackingService.FillAuthenticationRequest(request);
            }

            var response = await MakeRequestSafe<UserServiceDto.RegisterResponse>(RegisterRpc(_deviceInfo.PlatformType), () => request, false).ConfigureAwait(false);
            // The saved token is what StandaloneLogin and the standalone merges read later. The
            // caller receives only an empty RegisterResponse carrying the error code.
            _appSettings.StandaloneLoginToken.Value = response.Data.loginToken;
            return new Response.UniformResponse<RegisterResponse>(new RegisterResponse(), response.ErrorCode);
        }

        /// <summary>
        /// Requires a stored standalone token and otherwise throws UserIsNotRegisteredException. A
        /// 401 from login erases the stored token and is reported the same way, so later calls fail
        /// immediately until StandaloneRegister stores a new one.
        /// </summary>
        public async Task<Response.UniformResponse<LoginResponse>> StandaloneLogin()
        {
            if (_appSettings.StandaloneLoginToken.GetValueOrDefault() == null)
            {
                throw new UserIsNotRegisteredException(LoginRpc.ToString());
            }
            try
            {
                return await Login(_appSettings.StandaloneLoginToken.Value, _deviceInfo.StandaloneClientType).ConfigureAwait(false);
            }
            catch (NoResponseException e) when (e.StatusCode == HttpStatusCode.Unauthorized)
            {
                _appSettings.StandaloneLoginToken.Value = null;
                throw new UserIsNotRegisteredException(LoginRpc.ToString());
            }
        }

        /// <summary>
        /// Registers with the social access token and snId to get a login token, then logs in as
        /// the social network client type.
        /// </summary>
        public async Task<Response.UniformResponse<LoginResponse>> SocialLogin(string snId, string accessToken)
        {
            var registration = await MakeRequestSafe<UserServiceDto.RegisterResponse>(FbRegisterRpc,
                () => new FbRegisterRequest { facebookAccessToken = accessToken, snId = snId }, false).ConfigureAwait(false);
            return await Login(registration.Data.loginToken, _deviceInfo.SocialNetworkClientType).ConfigureAwait(false);
        }

        // social client type chosen: no file of the sources gives it
        public async Task<Response.UniformResponse<LoginResponse>> OneConnectLogin(string token)
        {
            // The OneConnect token goes to the plain registration endpoint, and the login token it
            // returns is stored before logging in.
            var registration = await MakeRequestSafe<UserServiceDto.RegisterResponse>(OneRegisterRpc,
                () => new UserServiceDto.RegisterOneRequest { accessToken = token }, false).ConfigureAwait(false);
            _oneConnectLoginToken = registration.Data.loginToken;
            return await Login(registration.Data.loginToken, _deviceInfo.SocialNetworkClientType).ConfigureAwait(false);
        }

        /// <summary>
        /// Does nothing when standaloneUserId is null and throws when no standalone token is
        /// stored. Otherwise it sends the stored token with the OneConnect token and the session's
        /// user id.
        /// </summary>
        public async Task MergeStandaloneWithOneConnect(SYDENOR.Common.Model.ServerSession oneConnectSession, string standaloneUserId,
            string standaloneSessionId, BRITEVEX.Social.OneConnect.Model.OneConnectUserInfo oneConnectUserInfo)
        {
            if (standaloneUserId == null)
            {
                return;
            }
            if (_appSettings.StandaloneLoginToken.GetValueOrDefault() == null)
            {
                throw new UserIsNotRegisteredException(MergeRpc.ToString());
            }
            await MakeRequestSafe<UserServiceDto.RegisterResponse>(MergeRpc, () => new MergeRequest
            {
                loginToken = _appSettings.StandaloneLoginToken.Value,
                oneConnectAccessToken = oneConnectUserInfo.Token,
                socialUserId = oneConnectSession.UserId
            }, false).ConfigureAwait(false);
        }

        /// <summary>
        /// Throws when no standalone token is stored, whereas MergeStandaloneWithFacebook returns
        /// silently in that case; both then send the same request through MergeStandalone.
        /// </summary>
        public async Task Merge(ServerSession socialSession, string accessToken, string snId)
        {
            if (_appSettings.StandaloneLoginToken.GetValueOrDefault() == null)
            {
                throw new UserIsNotRegisteredException(MergeRpc.ToString());
            }
            await MergeStandalone(socialSession.UserId, accessToken, snId).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the stored standalone token with the Facebook access token, snId and social user
        /// id, leaving oneConnectAccessToken null.
        /// </summary>
        private async Task MergeStandalone(string socialUserId, string accessToken, string snId)
        {
            await MakeRequestSafe<UserServiceDto.RegisterResponse>(MergeRpc, () => new MergeRequest
            {
                loginToken = _appSettings.StandaloneLoginToken.Value,
                facebookAccessToken = accessToken,
                snId = snId,
                socialUserId = socialUserId
            }, false).ConfigureAwait(false);
        }

        public async Task MergeStandaloneWithFacebook(SYDENOR.Common.Model.ServerSession socialSession, string standaloneUserId,
            string standaloneSessionId, string accessToken, string snId)
        {
            if (_appSettings.StandaloneLoginToken.GetValueOrDefault() == null)
            {
                return;
            }
            await MergeStandalone(socialSession.UserId, accessToken, snId).ConfigureAwait(false);
        }

        public async Task MergeOneConnectWithFacebook(SYDENOR.Common.Model.ServerSession socialSession, string oneConnectUserId,
            string oneConnectSessionId, string accessToken, string snId, BRITEVEX.Shared.OneConnect.Model.OneConnectUserInfo oneConnectUserInfo)
        {
            // Uses the login token kept from OneConnectLogin; missing user info sends a null
            // OneConnect token.
            if (_oneConnectLoginToken == null)
            {
                return;
            }
            await MakeRequestSafe<UserServiceDto.RegisterResponse>(MergeRpc, () => new MergeRequest
            {
                loginToken = _oneConnectLoginToken,
                facebookAccessToken = accessToken,
                oneConnectAccessToken = oneConnectUserInfo?.Token,
                snId = snId,
                socialUserId = socialSession.UserId
            }, false).ConfigureAwait(false);
        }

        private async Task<Response.UniformResponse<LoginResponse>> Login(string loginToken, ClientType clientType)
        {
            // Any fraction is dropped toward zero, and a negative value carries its own sign, so 3
            // gives "UTC+3", 0 gives "UTC+0", -5 gives "UTC-5" and 5.5 gives "UTC+5".
            var timeZoneHours = (int)_deviceInfo.TimeZoneOffset;
            var response = await MakeRequestSafe<UserLoginResponse>(LoginRpc, () => new UserServiceDto.LoginRequest
            {
                loginToken = loginToken,
                clientType = ClientTypeName(clientType),
                clientVersion = _deviceInfo.ApplicationVersion,
                timeZone = "UTC" + (timeZoneHours >= 0 ? "+" : string.Empty) + timeZoneHours,
                additionalData = new Dictionary<string, string>()
            }, false).ConfigureAwait(false);

            var login = response.Data;
            // session_id and session_token both receive the raw session token, and user_id is the
            // "userId" value from the token's JSON payload.
            login.session_id = login.sessionToken;
            login.user_id = Newtonsoft.Json.Linq.JObject.Parse(new SYDENOR.Common.Network.JwtToken(login.sessionToken).Payload).Value<string>("userId");
            login.session_token = login.sessionToken;
            return new Response.UniformResponse<LoginResponse>(login, response.ErrorCode);
        }

        private static string ClientTypeName(ClientType clientType)
        {
            // Converts between the two ClientType enums through their integer value; an unmapped
            // value such as 7 is sent as "7".
            return ClientTypeToNameMapping.Map.TryGetValue((SYDENOR.Common.Model.ClientType)(int)clientType, out var name)
                ? name
                : ((int)clientType).ToString();
        }

        private static RpcAddress RegisterRpc(PlatformType platform)
        {
            // Android maps to "register/android", IOS to "register/apple", and every other
            // platform to "register/windows".
            var fragment = platform == PlatformType.Android ? "android" : platform == PlatformType.IOS ? "apple" : "windows";
            return new RpcAddress(UserServiceCommunicator, "register/" + fragment,
                RequestPlacement.Body, HttpMethod.POST, UserService.Service.UserServiceUtils.CreateDefaultHeaders());
        }

        /// <summary>
        /// Receives the server's sessionToken, from which Login fills the inherited session fields.
        /// </summary>
        private class UserLoginResponse : LoginResponse
        {
            public string sessionToken;
        }

        private class FbRegisterRequest : UserServiceDto.RegisterFbRequest
        {
            public string snId;
        }

        /// <summary>
        /// Each merge fills only the fields it needs and leaves the rest null.
        /// </summary>
        private class MergeRequest
        {
            public string loginToken;
            public string facebookAccessToken;
            public string oneConnectAccessToken;
            public string snId;
            public string socialUserId;
        }

        /// <summary>
        /// Standalone registration body; as an AuthRequestBase it can be passed to the session
        /// tracking service to fill.
        /// </summary>
        private class StandaloneRegisterRequest : AuthRequestBase
        {
            public string clientTypeName;
            public string guid;
            public string idForAdvertiser;
            public string udid;
            public string androidId;
            public string serialNumber;
            public string idForVendor;
            public string macAddress;
        }
    }
}
