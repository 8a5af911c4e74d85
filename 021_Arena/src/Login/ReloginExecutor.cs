/*
 * Performs the login step of a relogin for the current login mode and returns the new session id
 * and token. Facebook sessions can first re-authenticate with Facebook and refresh the stored
 * access token, then log in to the backend with the profile id and token. OneConnect sessions log
 * in with the stored profile token, and every other mode uses standalone login. After Facebook
 * authorization fails or is cancelled, each later relogin that re-authenticates with Facebook
 * fails at once.
 */
using System.Linq;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using Facebook.Common;
using SYDENOR.Common.Analytics;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Analytics.StandardizedEvents.Args;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Relogin.API;
using BRITEVEX.Relogin.API.Settings;
using BRITEVEX.Relogin.Command;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.OneConnect.Model;
using SocialNetwork.Facebook.Converters;
using SocialNetwork.Facebook.Utils;
using SocialNetwork.Features;
using XLog;
using LoginMode = BRITEVEX.Contracts.Session.LoginMode;

namespace BRITEVEX.Arena.Login
{
    public class ReloginExecutor : BaseReloginExecutor
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ReloginExecutor");

        private readonly GameSession _gameSession;
        private readonly IOneConnectProfileProvider _oneConnectProfileProvider;
        private readonly ISocialNetworkProfileProvider _profileProvider;
        private readonly IFacebook _facebook;
        private readonly ISocialNetworkSettings _socialNetworkSettings;
        private readonly AuthenticationFacade _authenticationFacade;
        private readonly FacebookUserConverter _userConverter;
        private readonly RenvatraAnalytics _analytics;

        /// <summary>
        /// Set after Facebook reports AuthorizationFailed or AuthenticationCanceled and never
        /// cleared here, so later social relogins throw without prompting again.
        /// </summary>
        private bool _alwaysThrow;

        public ReloginExecutor(GameSession gameSession, IOneConnectProfileProvider oneConnectProfileProvider, ISocialNetworkProfileProvider profileProvider, IFacebook facebook, ISocialNetworkSettings socialNetworkSettings, RenvatraAnalytics analytics, ReloginExecutorSettings settings, AuthenticationFacade authenticationFacade, FacebookUserConverter userConverter, ReloginNotifier notifier)
            : base(settings, notifier)
        {
            _gameSession = gameSession;
            _oneConnectProfileProvider = oneConnectProfileProvider;
            _profileProvider = profileProvider;
            _facebook = facebook;
            _socialNetworkSettings = socialNetworkSettings;
            _analytics = analytics;
            _authenticationFacade = authenticationFacade;
            _userConverter = userConverter;
        }

        /// <summary>
        /// The order of the mode checks makes standalone login the fallback for any mode that is
        /// neither Facebook nor OneConnect.
        /// </summary>
        protected override async Task<SessionData> PerformRelogin(string source)
        {
            if (_gameSession.LoginMode == LoginMode.Facebook)
            {
                // When social relogin is off, the backend login reuses the access token already
                // stored on the profile.
                if (Settings.ReloginToSocialNetwork)
                {
                    await ReloginToSocialNetwork(source);
                }
                // The profile is read after ReloginToSocialNetwork, so a refreshed access token is
                // the one sent.
                var response = await _authenticationFacade.SocialLogin(_profileProvider.NetworkProfile.Id, _profileProvider.NetworkProfile.AccessToken);
                return new SessionData(response.Data.session_id, response.Data.session_token);
            }
            if (_gameSession.LoginMode == LoginMode.OneConnect)
            {
                var response = await _authenticationFacade.OneConnectLogin(_oneConnectProfileProvider.NetworkProfile.Token);
                return new SessionData(response.Data.session_id, response.Data.session_token);
            }

            var standaloneResponse = await _authenticationFacade.StandaloneLogin();
            return new SessionData(standaloneResponse.Data.session_id, standaloneResponse.Data.session_token);
        }

        private async Task ReloginToSocialNetwork(string source)
        {
            if (_alwaysThrow)
            { //just a hack to force failing relogin if social network fails
                throw new ApiResponseException("Social login failed");
            }

            SocialNetworkUser socialNetworkUser;
            try
            {
                socialNetworkUser = await LoginToFacebook(source);
            }
            catch (SocialNetworkException ex)
            {
                // Only these two error types stop future attempts; other social errors fail this
                // relogin but let the next one try again.
                if (ex.ErrorType == SocialErrorType.AuthorizationFailed || ex.ErrorType == SocialErrorType.AuthenticationCanceled)
                {
                    _alwaysThrow = true;
                }
                Log.Info("Failed to login to social network on silent relogin.", ex);
                // Every social failure reaches the caller as this ApiResponseException, with the
                // original exception logged just above.
                throw new ApiResponseException("Social login failed");
            }

            // Settings are updated before the token is copied onto the profile that SocialLogin
            // reads.
            _socialNetworkSettings.Update(socialNetworkUser);

            _profileProvider.NetworkProfile.AccessToken = socialNetworkUser.AccessToken;
        }

        private async Task<SocialNetworkUser> LoginToFacebook(string source)
        {
            Facebook.Common.Model.FacebookUser fbUser;
            try
            {
                _analytics.LogEvent(ES.FacebookLoginEvent("LOGIN_SCREEN_PROCESS_STARTED", source, "", "", "0", _facebook.Api));
                // Asks only for the permissions already granted, so the relogin requests no new
                // ones.
                fbUser = await _facebook.Authenticate(_facebook.GrantedPermissions, true);
                _analytics.LogEvent(ES.FacebookLoginEvent("LOGIN_SCREEN_SUCCESS", source, string.Join(",", _facebook.GrantedPermissions), "", "0", _facebook.Api));
            }
            catch (SocialNetworkException)
            {
                // The decline is logged to analytics and then rethrown for ReloginToSocialNetwork
                // to classify.
                _analytics.LogEvent(ES.FacebookLoginEvent("LOGIN_SCREEN_DECLINE", source, "", "", "0", _facebook.Api));
                throw;
            }
            // Converts the Facebook user into the social network user whose access token is stored
            // afterwards.
            return _userConverter.Convert(fbUser);
        }
    }
}
