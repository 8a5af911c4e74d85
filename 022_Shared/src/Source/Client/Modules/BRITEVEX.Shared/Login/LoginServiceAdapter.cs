/*
 * Adapts ILoginService to the IAuthenticationApi interface. Each login or register call logs in
 * through the service and converts the returned UserSession into a UniformResponse. The user and
 * session ids in that response are read from the JSON payload of the session token, which is
 * treated as a JWT. The Facebook long-lived token call is passed straight through to the legacy
 * API.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.Network;
using Newtonsoft.Json;
using SYDENOR.Common.Model;
using SYDENOR.Common.Network;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.FbLongLiveToken;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.UserService.Service;
using BRITEVEX.Social.OneConnect.Model;

namespace BRITEVEX.Shared.Login
{
    public class LoginServiceAdapter : IAuthenticationApi
    {
        private readonly ILoginService _loginService;
        /// <summary>
        /// Used only by GetFbLongLiveToken.
        /// </summary>
        private readonly IAuthenticationApi _legacyApi;

        public LoginServiceAdapter(ILoginService loginService, IAuthenticationApi legacyApi)
        {
            _loginService = loginService;
            _legacyApi = legacyApi;
        }

        public bool IsFeatureEnabled
        {
            get { return _loginService.IsFeatureEnabled; }
        }

        public async Task<UniformResponse<LoginResponse>> SocialLogin(string snId, string accessToken)
        {
            var userSession = await _loginService.LoginSocial(snId, accessToken);
            return CreateUniformLoginResponse(userSession);
        }

        public async Task<UniformResponse<LoginResponse>> OneConnectLogin(string token)
        {
            var userSession = await _loginService.LoginOneConnect(token);
            return CreateUniformLoginResponse(userSession);
        }

        public async Task<UniformResponse<LoginResponse>> StandaloneLogin()
        {
            var userSession = await _loginService.LoginMobile();
            return CreateUniformLoginResponse(userSession);
        }

        public async Task<UniformResponse<RegisterResponse>> StandaloneRegister()
        {
            // Registering performs the same mobile login as StandaloneLogin; only the response
            // type differs.
            var userSession = await _loginService.LoginMobile();
            return CreateUniformRegisterResponse(userSession);
        }

        public Task<UniformResponse<GetFbLongLiveTokenResponse>> GetFbLongLiveToken(ServerSession serverSession, string accessToken)
        {
            return _legacyApi.GetFbLongLiveToken(serverSession, accessToken);
        }

        public Task MergeStandaloneWithOneConnect(ServerSession socialServerSession, string standaloneUserId, string standaloneSessionId, OneConnectUserInfo oneConnectUserInfo)
        {
            return Task.FromResult(true);
        }

        public Task MergeStandaloneWithFacebook(ServerSession socialServerSession, string standaloneUserId, string standaloneSessionId, string accessToken, string targetId)
        {
            return Task.FromResult(true);
        }

        public Task MergeOneConnectWithFacebook(ServerSession socialServerSession, string oneConnectUserId, string oneConnectSessionId, string facebookAccessToken, string facebookSnId, OneConnectUserInfo oneConnectUserInfo)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// The session and user ids come from the token payload, while session_token is the raw
        /// token string. LoginResponse keeps both ids as strings.
        /// </summary>
        static UniformResponse<LoginResponse> CreateUniformLoginResponse(UserSession userSession)
        {
            SessionToken sessionToken = ParseSessionToken(userSession.SessionToken);

            return new UniformResponse<LoginResponse>(new LoginResponse
            {
                session_id = sessionToken.sessionId,
                user_id = sessionToken.userId,
                session_token = userSession.SessionToken
            });
        }

        /// <summary>
        /// Same as the login response, except the ids are parsed to Int64. For example, a payload
        /// with userId "42" and sessionId "7" gives user_id 42 and session_id 7. A non-numeric id
        /// throws FormatException, and a missing one throws ArgumentNullException.
        /// </summary>
        static UniformResponse<RegisterResponse> CreateUniformRegisterResponse(UserSession userSession)
        {
            SessionToken sessionToken = ParseSessionToken(userSession.SessionToken);

            return new UniformResponse<RegisterResponse>(new RegisterResponse
            {
                session_id = Int64.Parse(sessionToken.sessionId),
                user_id = Int64.Parse(sessionToken.userId),
                session_token = userSession.SessionToken
            });
        }

        /// <summary>
        /// Wraps the token string in JwtToken and deserializes its Payload with Json.NET. Payload
        /// fields missing from the JSON leave the matching SessionToken fields null.
        /// </summary>
        static SessionToken ParseSessionToken(string sessionTokenStr)
        {
            var jwtToken = new JwtToken(sessionTokenStr);
            return JsonConvert.DeserializeObject<SessionToken>(jwtToken.Payload);
        }

        /// <summary>
        /// Json.NET matches the payload's "userId" and "sessionId" keys to these fields by name.
        /// </summary>
        class SessionToken
        {
            public string userId;
            public string sessionId;
        }
    }
}
