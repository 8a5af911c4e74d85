/*
 * Wraps an authentication API and forwards every call to it unchanged. The three login calls
 * (standalone, social and OneConnect) also pass through LoginWithEventStreaming. That helper logs
 * a request-sent analytics event tagged with the login platform, awaits the inner call, then logs
 * a response-received event. Registration, the three merge calls and the long-lived token call go
 * straight to the inner API with no events.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Env;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Shared.API.FbLongLiveToken;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Social.OneConnect.Model;
using SYDENOR.Common.Model;
using ApiCommunication.Network;

namespace BRITEVEX.Shared.API
{
    /// <summary>
    /// Holds two long-valued codes under named constants, one positive and one negative.
    /// </summary>
    public class AuthenticationApiConstants
    {
        public const long RegistrationPerformed = 1;
        public const long NewVersionExists = -705;
    }

    /// <summary>
    /// Decorator over IAuthenticationApi that adds analytics events to the login calls only. It
    /// keeps no state of its own beyond the inner API and the analytics sink supplied at
    /// construction.
    /// </summary>
    public class AuthenticationApiAnalyticsDecorator : IAuthenticationApi
    {
        private readonly IAuthenticationApi _api;
        private readonly RenvatraAnalytics _analytics;

        public AuthenticationApiAnalyticsDecorator(IAuthenticationApi api, RenvatraAnalytics analytics)
        {
            _api = api;
            _analytics = analytics;
        }

        /// <summary>
        /// Registration is not instrumented; only the login paths go through
        /// LoginWithEventStreaming.
        /// </summary>
        public Task<UniformResponse<RegisterResponse>> StandaloneRegister()
        {
            return _api.StandaloneRegister();
        }

        public Task<UniformResponse<LoginResponse>> StandaloneLogin()
        {
            return LoginWithEventStreaming(() => _api.StandaloneLogin(), LoginMode.Standalone.SocialPlatform);
        }

        public Task MergeStandaloneWithOneConnect(ServerSession socialServerSession, string standaloneUserId, string standaloneSessionId, OneConnectUserInfo oneConnectUserInfo)
        {
            return _api.MergeStandaloneWithOneConnect(socialServerSession, standaloneUserId, standaloneSessionId, oneConnectUserInfo);
        }

        public Task MergeStandaloneWithFacebook(ServerSession socialServerSession, string standaloneUserId, string standaloneSessionId, string accessToken, string targetId)
        {
            return _api.MergeStandaloneWithFacebook(socialServerSession, standaloneUserId, standaloneSessionId, accessToken, targetId);
        }

        public Task MergeOneConnectWithFacebook(ServerSession socialServerSession, string oneConnectUserId, string oneConnectSessionId, string facebookAccessToken, string facebookSnId, OneConnectUserInfo oneConnectUserInfo)
        {
            return _api.MergeOneConnectWithFacebook(socialServerSession, oneConnectUserId, oneConnectSessionId, facebookAccessToken, facebookSnId, oneConnectUserInfo);
        }

        public Task<UniformResponse<LoginResponse>> SocialLogin(string snId, string accessToken)
        {
            return LoginWithEventStreaming(() => _api.SocialLogin(snId, accessToken), LoginMode.Facebook.SocialPlatform);
        }

        public Task<UniformResponse<GetFbLongLiveTokenResponse>> GetFbLongLiveToken(ServerSession serverSession, string accessToken)
        {
            return _api.GetFbLongLiveToken(serverSession, accessToken);
        }

        /// <summary>
        /// Both events are attached to the same "loading" funnel and timer, so the pair brackets
        /// the server round trip. If func throws, the exception propagates before the second event
        /// is built, so only the request-sent event is logged for that attempt.
        /// </summary>
        private async Task<UniformResponse<LoginResponse>> LoginWithEventStreaming(Func<Task<UniformResponse<LoginResponse>>> func, SocialPlatform socialPlatform)
        {
            // The platform name comes from SocialPlatform.ToString(), so the event carries
            // whatever that type prints for the chosen login mode.
            var eventBuilder1 = _analytics.CreateEventBuilder(ES.LoginRequestSentEvent(socialPlatform.ToString()))
                .ApplyFunnel("loading")
                .ApplyTimer("loading");
            var event1 = eventBuilder1.Build();
            _analytics.LogEvent(event1);

            // The response is returned unchanged; nothing here inspects it or treats error
            // responses differently from successes.
            var response = await func();

            var eventBuilder2 = _analytics.CreateEventBuilder(ES.Event("LOGIN_RESPONSE_RECEIVED"))
                .ApplyFunnel("loading")
                .ApplyTimer("loading");
            var event2 = eventBuilder2.Build();
            _analytics.LogEvent(event2);

            return response;
        }

        public Task<UniformResponse<LoginResponse>> OneConnectLogin(string token)
        {
            return LoginWithEventStreaming(() => _api.OneConnectLogin(token), LoginMode.OneConnect.SocialPlatform);
        }
    }
}
