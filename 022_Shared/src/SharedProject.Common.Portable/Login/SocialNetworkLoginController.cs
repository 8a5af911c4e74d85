/*
 * Runs a social-network login and ends the controller with the signed-in user's info as its
 * result, or with null if no user was obtained. OnStart shows an overlay and runs LoginToFacebook
 * inside layered execution strategies. A returned user is saved to settings. When
 * StandaloneAccountInfo is set, OnStart also signs in to the server with the social credentials
 * and merges that session into the account. Analytics events mark the start, success, decline and
 * final outcome. The overlay is released in a finally block, and the ViewContext created in the
 * constructor is disposed in OnDispose.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Core;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Resources;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Utils;
using BRITEVEX.Shared.Server.Model;
using SYDENOR.Common.Utils;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Logging;
using LogCategory = BRITEVEX.Shared.Logging.LogCategory;
using Newtonsoft.Json;
using BRITEVEX.Shared.UI;

namespace BRITEVEX.Shared.Login
{
    public class SocialNetworkLoginController : ControllerWithResultBase<SocialNetworkUserInfo>
    {
        private readonly IDeviceInfo _deviceInfo;
        private readonly SessionEventAggregator _eventAggregator;
        private readonly ControllerFactory _controllerFactory;
        private readonly AuthenticationApi _authenticationApi;
        private readonly UIFactory _uiFactory;
        private readonly AuthenticationFacade _authenticationFacade;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly IOverlayFactory _overlayFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly SocialNetworkSettings _settings;
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("SocialNetworkLoginController", null);


        /// <summary>
        /// Only its null-ness is checked here: a non-null value makes OnStart run the server social
        /// login and account merge after a successful social login.
        /// </summary>
        public AccountInfo StandaloneAccountInfo = null;


        /// <summary>
        /// Olyan késöbbi statisztikai alkalmazásokat célzó paraméter, hogy pontosabb választ legyen kapható arra vonatkozóan miért is lett megnyitva a login popup.
        /// </summary>
        public string Source;

        public SocialNetworkLoginController(IDeviceInfo deviceInfo, 
            SessionEventAggregator eventAggregator, 
            ControllerFactory controllerFactory, 
            AuthenticationApi authenticationApi, 
            UIFactory uiFactory, 
            AuthenticationFacade authenticationFacade, 
            ExecutionStrategies executionStrategies, 
            IOverlayFactory overlayFactory,
            SYDENOR.Common.UI.ViewContext.ViewContext.Factory viewContextFactory,
            RenvatraAnalytics analytics,
            BRITEVEX.Shared.Settings.SocialNetworkSettings settings)
        {
            _deviceInfo = deviceInfo;
            _eventAggregator = eventAggregator;
            _controllerFactory = controllerFactory;
            _authenticationApi = authenticationApi;
            _uiFactory = uiFactory;
            _authenticationFacade = authenticationFacade;
            _executionStrategies = executionStrategies;
            _overlayFactory = overlayFactory;
            _analytics = analytics;
            _settings = settings;
            // The view context is built on this controller's Canvas and is disposed in OnDispose.
            ViewContext = viewContextFactory(Canvas);
        }

       
        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Every path through the try, including a null user, reaches CompleteAuthentication, and
        /// the finally block releases the overlay even if an exception escapes.
        /// </summary>
        protected override async void OnStart()
        {
            Func<Task> func = null;
            IDisposable overlay = null;
            try
            {
                _analytics.LogEvent(() => new LoginFbEvent());
                overlay = _overlayFactory.Show(ViewContext);


                // Each With wraps the function built so far. The outermost wrapper retries with a
                // popup when there is no internet. Inside it, a SocialNetworkException whose
                // ErrorType is Cancelled goes to IgnoreException. The innermost wrapper, around
                // LoginToFacebook itself, shows the error popup on recoverable exceptions.
                var socialNetworkUser =  await Exec
                    .AsyncBlock(LoginToFacebook)
                    .With(f => _executionStrategies.RetryIfNoInternetWithPopup(f, ViewContext, null, StopToken, null))
                    .With(f => _executionStrategies.IgnoreException<SocialNetworkException, SocialNetworkUserInfo>(f, null, ex => ex.ErrorType == SocialErrorType.Cancelled))
                    .With(f => _executionStrategies.ExecuteOnRecoverableException(f, ShowFacebookErrorPopup, null))
                    .Build();

                // A null user skips the settings update and the merge. It is still passed to
                // CompleteAuthentication, which logs a failure.
                if (socialNetworkUser != null)
                {
                    _settings.Update(socialNetworkUser);
                    
                    if (StandaloneAccountInfo != null)
                    {
                        func = async () =>
                        {
                            // Signs in to the server with the social id and access token. The
                            // response's user_id and session_id are used for the merge below.
                            var response = await _authenticationApi.SocialLogin(socialNetworkUser.Id, socialNetworkUser.AccessToken);

                            // UserRegistered is raised before the merge, so subscribers hear of
                            // the new registration even if the merge then fails.
                            if (response.ErrorCode == 1) //registration was successful
                            {
                                _eventAggregator.UserRegistered.OnNext(LoginMode.SocialNetwork);
                            }

                            Log.Info(LogCategory.Network | LogCategory.Application | LogCategory.ThirdParty | LogCategory.Social | LogCategory.Api, "Associating SA with SN " + socialNetworkUser.Id);

                            // The social session is built from the server's user and session ids,
                            // the social id and this device's social client type.
                            await _authenticationApi.Merge(
                                ServerSession.CreateSocial(response.Data.user_id, response.Data.session_id,
                                    socialNetworkUser.Id, _deviceInfo.SocialNetworkClientType), socialNetworkUser.AccessToken, socialNetworkUser.Id);

                            // This runs only after the merge has been awaited without throwing, so
                            // a failed merge leaves the stored association unchanged.
                            _settings.AssociatedUserId.Value = response.Data.user_id;
                            
                        };

                        // A maintenance exception opens the maintenance controller. Any other
                        // AppException is handed to IgnoreException, and control then goes on to
                        // CompleteAuthentication with the social user.
                        await Exec
                            .AsyncBlock(func)
                            .With(f => _executionStrategies.RetryIfNoInternetWithPopup(f, ViewContext, StopToken))
                            .With(f => _executionStrategies.ExecuteOnException<ServerUnderMaintenanceException>(f, OnMaintenance, null))
                            .With(f => _executionStrategies.IgnoreException<AppException>(f, null))
                            .Build();
                    }
                }
                CompleteAuthentication(socialNetworkUser);
            }
            finally
            {
                if (overlay != null) overlay.Dispose();
            }
        }

        /// <summary>
        /// The start, success and decline events all report Source, or "unknown" when it is null.
        /// On success, the granted permissions are sent joined by commas.
        /// </summary>
        private async Task<SocialNetworkUserInfo> LoginToFacebook()
        {
            _analytics.LogEvent(() => new FacebookLoginEvent("LOGIN_SCREEN_PROCESS_STARTED", Source ?? "unknown", string.Empty, string.Empty, "0", _authenticationFacade.Api));

            try
            {
                var info = await _authenticationFacade.TryAuthenticateWithSocialNetwork();

                _analytics.LogEvent(() => new FacebookLoginEvent("LOGIN_SCREEN_SUCCESS", Source ?? "unknown", string.Join(",", _authenticationFacade.GrantedPermissions), string.Empty, "0", _authenticationFacade.Api));
                return info;
            }
            catch (SocialNetworkException)
            {
                _analytics.LogEvent(() => new FacebookLoginEvent("LOGIN_SCREEN_DECLINE", Source ?? "unknown", string.Empty, string.Empty, "0", _authenticationFacade.Api));

                // Rethrowing lets the wrapping strategies in OnStart see the exception and choose
                // to retry, ignore it or show a popup.
                throw;
            }
        }

        /// <summary>
        /// The result event is logged before Complete, so it is recorded before the controller's
        /// result is delivered.
        /// </summary>
        void CompleteAuthentication(SocialNetworkUserInfo info)
        {
            if (info != null)
            {
                _analytics.LogEvent(() => new LoginSucceededEvent());
            }
            else
            {
                _analytics.LogEvent(() => new LoginFailedEvent());
            }
            Complete(info);
        }

        /// <summary>
        /// Used as the recoverable-exception handler for the social login. It logs a warning, then
        /// shows a generic error popup over the overlay factory.
        /// </summary>
        private Task ShowFacebookErrorPopup()
        {
            Log.Warn(LogCategory.Network | LogCategory.Application | LogCategory.ThirdParty | LogCategory.Social | LogCategory.Api, "User login to facebook failed!");


            return this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<GenericErrorPopup>().WithText());
        }

        /// <summary>
        /// Used as the handler for ServerUnderMaintenanceException during the merge step. It waits
        /// until the maintenance controller has been added.
        /// </summary>
        private async Task OnMaintenance()
        {
            await this.CreateAndAddController<MaintenanceModeController, Unit>(_controllerFactory, _overlayFactory);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            ViewContext.Dispose();
        }
    }
}
