using System;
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
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.Settings;
using UserServiceDto = BRITEVEX.Shared.UserService.Api.Dto;
using Response = ApiCommunication.Network;

namespace BRITEVEX.Shared.API
{
    // The login API: a guest registers its device (the user service answers a login token) and logs in with that
    // token; a social (Facebook) user registers by its access token and logs in the same way.
    // The session the login service answers is the session the other APIs send.
    public class AuthenticationApi : ApiBase
    {
        // The user service answers its DTO, or refuses a register or login in the main server's error form ({service: {code}}:
        // -702 an outdated app, -16 maintenance), which ApiBase throws as ForceUpdateException and ServerUnderMaintenanceException.
        private static readonly SYDENOR.Common.Dal.Communicators.ServerCommunicator UserServiceCommunicator =
            new SYDENOR.Common.Dal.Communicators.CompositeServerCommunicator(Communicators.ServerCommunicator.LoginService, Communicators.ServerCommunicator.Main);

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

        // The guest's login token from its device's registration.
        private string _standaloneLoginToken;

        // The OneConnect user's login token from its OneConnect registration.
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
            if (_sessionTrackingSettings.IsSessionTrackingAllowed)
            {
                _sessionTrackingService.FillAuthenticationRequest(request);
            }

            var response = await MakeRequestSafe<UserServiceDto.RegisterResponse>(RegisterRpc(_deviceInfo.PlatformType), () => request, false).ConfigureAwait(false);
            _standaloneLoginToken = response.Data.loginToken;
            return new Response.UniformResponse<RegisterResponse>(new RegisterResponse(), response.ErrorCode);
        }

        public async Task<Response.UniformResponse<LoginResponse>> StandaloneLogin()
        {
            if (_standaloneLoginToken == null)
            {
                throw new UserIsNotRegisteredException(LoginRpc.ToString());
            }
            try
            {
                return await Login(_standaloneLoginToken, _deviceInfo.StandaloneClientType).ConfigureAwait(false);
            }
            catch (NoResponseException e) when (e.StatusCode == HttpStatusCode.Unauthorized)
            {
                // The login service no longer knows the token: the device has to register again.
                _standaloneLoginToken = null;
                throw new UserIsNotRegisteredException(LoginRpc.ToString());
            }
        }

        public async Task<Response.UniformResponse<LoginResponse>> SocialLogin(string snId, string accessToken)
        {
            var registration = await MakeRequestSafe<UserServiceDto.RegisterResponse>(FbRegisterRpc,
                () => new FbRegisterRequest { facebookAccessToken = accessToken, snId = snId }, false).ConfigureAwait(false);
            return await Login(registration.Data.loginToken, _deviceInfo.SocialNetworkClientType).ConfigureAwait(false);
        }

        // A OneConnect user registers by its OneConnect token (the user service's OneConnect registration, as LoginService's)
        // and logs in as a signed-in user of the device (our reading: the device's social client type).
        public async Task<Response.UniformResponse<LoginResponse>> OneConnectLogin(string token)
        {
            var registration = await MakeRequestSafe<UserServiceDto.RegisterResponse>(OneRegisterRpc,
                () => new UserServiceDto.RegisterOneRequest { accessToken = token }, false).ConfigureAwait(false);
            _oneConnectLoginToken = registration.Data.loginToken;
            return await Login(registration.Data.loginToken, _deviceInfo.SocialNetworkClientType).ConfigureAwait(false);
        }

        // Joins this device's guest account to the OneConnect user, as Merge does for a Facebook user (the same route of ours).
        public async Task MergeStandaloneWithOneConnect(SYDENOR.Common.Model.ServerSession oneConnectSession, string standaloneUserId,
            string standaloneSessionId, BRITEVEX.Social.OneConnect.Model.OneConnectUserInfo oneConnectUserInfo)
        {
            // no guest of this device to join (the last login was not a standalone one)
            if (standaloneUserId == null)
            {
                return;
            }
            if (_standaloneLoginToken == null)
            {
                throw new UserIsNotRegisteredException(MergeRpc.ToString());
            }
            await MakeRequestSafe<UserServiceDto.RegisterResponse>(MergeRpc, () => new MergeRequest
            {
                loginToken = _standaloneLoginToken,
                oneConnectAccessToken = oneConnectUserInfo.Token,
                socialUserId = oneConnectSession.UserId
            }, false).ConfigureAwait(false);
        }

        // Joins this device's guest account (its registration's login token) to the social user: the social user's
        // registrations answer the guest's account from then on.
        public async Task Merge(ServerSession socialSession, string accessToken, string snId)
        {
            if (_standaloneLoginToken == null)
            {
                throw new UserIsNotRegisteredException(MergeRpc.ToString());
            }
            await MergeStandalone(socialSession.UserId, accessToken, snId).ConfigureAwait(false);
        }

        // The merge request of this device's guest account (its registration's login token) with the social user.
        private async Task MergeStandalone(string socialUserId, string accessToken, string snId)
        {
            await MakeRequestSafe<UserServiceDto.RegisterResponse>(MergeRpc, () => new MergeRequest
            {
                loginToken = _standaloneLoginToken,
                facebookAccessToken = accessToken,
                snId = snId,
                socialUserId = socialUserId
            }, false).ConfigureAwait(false);
        }

        // Joins this device's guest account to the Facebook user (FacebookLoginController's association), as Merge does.
        public async Task MergeStandaloneWithFacebook(SYDENOR.Common.Model.ServerSession socialSession, string standaloneUserId,
            string standaloneSessionId, string accessToken, string snId)
        {
            // no guest registered on this device to join (the merge route names the guest by its login token, not its user id)
            if (_standaloneLoginToken == null)
            {
                return;
            }
            await MergeStandalone(socialSession.UserId, accessToken, snId).ConfigureAwait(false);
        }

        // Joins the OneConnect user's account (its registration's login token) to the Facebook user, on the same merge route:
        // the Facebook user's registrations answer the OneConnect account from then on.
        public async Task MergeOneConnectWithFacebook(SYDENOR.Common.Model.ServerSession socialSession, string oneConnectUserId,
            string oneConnectSessionId, string accessToken, string snId, BRITEVEX.Shared.OneConnect.Model.OneConnectUserInfo oneConnectUserInfo)
        {
            // no OneConnect user logged in on this device (the merge route names the account by its login token, not its user id)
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
            var timeZoneHours = (int)_deviceInfo.TimeZoneOffset;
            var response = await MakeRequestSafe<UserLoginResponse>(LoginRpc, () => new UserServiceDto.LoginRequest
            {
                loginToken = loginToken,
                clientType = ClientTypeName(clientType),
                clientVersion = _deviceInfo.ApplicationVersion,
                timeZone = "UTC" + (timeZoneHours >= 0 ? "+" : string.Empty) + timeZoneHours,
                additionalData = new Dictionary<string, string>()
            }, false).ConfigureAwait(false);

            // the session token is a JWT naming the user (as LoginServiceAdapter reads it)
            return new Response.UniformResponse<LoginResponse>(new LoginResponse
            {
                session_id = response.Data.sessionToken,
                user_id = Newtonsoft.Json.Linq.JObject.Parse(new SYDENOR.Common.Network.JwtToken(response.Data.sessionToken).Payload).Value<string>("userId"),
                session_token = response.Data.sessionToken,
                welcome_bonus = response.Data.welcome_bonus,
                is_associated = response.Data.is_associated,
                cool_down = response.Data.cool_down,
                last_reminder_ts = response.Data.last_reminder_ts,
                the_new_user_cool_down = response.Data.the_new_user_cool_down,
                the_new_user_up_to_days = response.Data.the_new_user_up_to_days,
                trs_state = response.Data.trs_state,
                session_type = response.Data.session_type,
                user_registration_state = response.Data.user_registration_state,
                status_bonus = response.Data.status_bonus
            }, response.ErrorCode);
        }

        // The user service names the client type; the ids are the servers' (SYDENOR.Common.Model.ClientType's), named where the
        // names' list has them, else sent as the id.
        private static string ClientTypeName(ClientType clientType)
        {
            return ClientTypeToNameMapping.Map.TryGetValue((SYDENOR.Common.Model.ClientType)(int)clientType, out var name)
                ? name
                : ((int)clientType).ToString();
        }

        private static RpcAddress RegisterRpc(PlatformType platform)
        {
            var fragment = platform == PlatformType.Android ? "android" : platform == PlatformType.IOS ? "apple" : "windows";
            return new RpcAddress(UserServiceCommunicator, "register/" + fragment,
                RequestPlacement.Body, HttpMethod.POST, UserService.Service.UserServiceUtils.CreateDefaultHeaders());
        }

        // The login's answer: the session, a new player's welcome bonus, the registration reminder's settings and the TRS state.
        private class UserLoginResponse : UserServiceDto.LoginResponse
        {
            public double welcome_bonus;
            public bool is_associated;
            public int cool_down;
            public object last_reminder_ts;
            public int the_new_user_cool_down;
            public int the_new_user_up_to_days;
            public bool trs_state;
            public int session_type;
            public string user_registration_state;
            public double status_bonus;
        }

        // The Facebook registration with the user's Facebook id (the id friends send gifts to).
        private class FbRegisterRequest : UserServiceDto.RegisterFbRequest
        {
            public string snId;
        }

        private class MergeRequest
        {
            public string loginToken;
            public string facebookAccessToken;
            public string oneConnectAccessToken;
            public string snId;
            public string socialUserId;
        }

        // The device's registration as the user service reads it, with the session tracking parameters.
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
