/*
 * Drives a Facebook sign-in and, when it can, attaches it to the player's existing game account.
 * On start, FacebookLoginController waits for a maintenance-mode controller and sets the
 * pending-login flag. It then authenticates with Facebook through a stack of exception and retry
 * strategies. With the user service enabled, a signed-in user is only stored in settings.
 * Otherwise it also logs into the server as that user and merges the last OneConnect or Standalone
 * account when a game session exists. FacebookStatusController waits for the status service to
 * report Facebook reachable, then shows a popup, runs the IDFA command and starts a fresh
 * FacebookLoginController.
 */
using System;
using System.Threading.Tasks;
using Core;
using Core.Events;
using Core.Utils;
using DynamicConfig;
using EventBus;
using Facebook.Common;
using Facebook.Common.Model;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Model;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Idfa.API.Events;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.Shared.OneConnect.Model;
using BRITEVEX.Shared.UserService.Service;
using BRITEVEX.SocialLogin.API.Event;
using BRITEVEX.TextResources;
using SocialNetwork.Facebook.Utils;
using SocialNetwork.Features;
using XLog;

namespace BRITEVEX.Shared.Login
{
    using Contracts = BRITEVEX.Contracts;
    using LoginMode = BRITEVEX.Contracts.Session.LoginMode;
    using UIFactory = SYDENOR.Common.View.UIFactory;
    using Unit = Evtero.Unit;
    /// <summary>
    /// Completes with the converted Facebook user, or with null when every login path failed or was
    /// handled by a popup.
    /// </summary>
    public class FacebookLoginController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<SocialNetworkUser>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(typeof(FacebookLoginController).Name);
        private readonly SessionEventAggregator _eventAggregator;
        private readonly ControllerFactory _controllerFactory;
        private readonly UIFactory _uiFactory;
        private readonly AuthenticationFacade _authenticationFacade;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly IOverlayFactory _overlayFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly ISocialNetworkSettings _settings;
        private readonly IFacebookStatusService _facebookStatusService;
        private readonly IAppSettings _appSettings;
        private readonly ICommandFactory _commandFactory;
        private readonly IClientTypeResolver _clientTypeResolver;
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly IOneConnectProfileProvider _oneConnectProfileProvider;
        private readonly FacebookUserConverter _userConverter;
        private readonly IFacebook _facebook;
        private readonly IFacebookTokenProvider _facebookTokenProvider;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IBrowser _browser;
        /// <summary>
        /// Set only by the UserLoggedIn handler and null until that event fires.
        /// AssociateUserAccountWithSocial merges accounts only when it is non-null.
        /// </summary>
        private GameSession _gameSession;

        /// <summary>
        /// Sent as the source field of every Facebook analytics event, with "unknown" used when
        /// null. FacebookStatusController sets it when it starts this controller.
        /// </summary>
        public string Source;

        private static readonly string[] AllPermissions = { "user_friends", "email", "public_profile" };
        /// <summary>
        /// Because this is false, OnStart always marks a login as pending before authenticating.
        /// </summary>
        private static readonly bool SkipAssociation = false;
        /// <summary>
        /// Read once at construction, so later changes to the feature filter do not affect a
        /// running controller.
        /// </summary>
        private bool _userServiceEnabled;
        /// <summary>
        /// Passed straight to IFacebook.Authenticate on every login attempt.
        /// </summary>
        public bool IgnoreCachedToken;

        public FacebookLoginController(SessionEventAggregator eventAggregator, ControllerFactory controllerFactory, UIFactory uiFactory,
            AuthenticationFacade authenticationFacade, IExecutionStrategies executionStrategies, IOverlayFactory overlayFactory,
            ViewContext.Factory viewContextFactory, RenvatraAnalytics analytics, ISocialNetworkSettings settings,
            IFacebook facebook, IFacebookStatusService facebookStatusService, IAppSettings appSettings, ICommandFactory commandFactory,
            IClientTypeResolver clientTypeResolver, FacebookUserConverter userConverter, IEventBusPublisher eventBusPublisher, 
            IOneConnectProfileProvider oneConnectProfileProvider, IFacebookTokenProvider facebookTokenProvider, IDynamicConfig dynamicConfig,
            IBrowser browser, UserServiceFeatureFilter userServiceFeatureFilter
            )
            : base(uiFactory, overlayFactory)
        {
            _eventAggregator = eventAggregator;
            _controllerFactory = controllerFactory;
            _uiFactory = uiFactory;
            _authenticationFacade = authenticationFacade;
            _executionStrategies = executionStrategies;
            _overlayFactory = overlayFactory;
            _analytics = analytics;
            _settings = settings;
            _facebookStatusService = facebookStatusService;
            _facebook = facebook;
            _appSettings = appSettings;
            _commandFactory = commandFactory;
            _clientTypeResolver = clientTypeResolver;
            _eventBusPublisher = eventBusPublisher;
            _oneConnectProfileProvider = oneConnectProfileProvider;
            _userConverter = userConverter;
            _facebookTokenProvider = facebookTokenProvider;
            _dynamicConfig = dynamicConfig;
            _browser = browser;

            // Built on the base class Canvas and used by the overlay, the popups and the retry
            // strategies. OnDispose disposes it.
            ViewContext = viewContextFactory.Invoke(Canvas, "SocialNetworkLogin");

            // Keeps _gameSession current for the merge decision. OnDispose removes the
            // subscription.
            _eventAggregator.UserLoggedIn.SubscribeWithReplay(OnUserLogedIn);
            _userServiceEnabled = userServiceFeatureFilter.IsFeatureEnabled;
        }
        
        private void OnUserLogedIn(GameSession session)
        {
            _gameSession = session;
        }

        public override bool HasFastInitialization { get { return true; } }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Each await can outlive the controller, so IsControllerAlive is checked after the
        /// maintenance check and after the Facebook login before any state changes. The order is:
        /// analytics, maintenance, pending flag, login, store or associate, analytics, event,
        /// Complete.
        /// </summary>
        protected override async void OnStart()
        {
            _analytics.LogEvent(LoadingEvents.LoginFbEvent());

            await CheckMaintenanceEnabled();
            if (!IsControllerAlive)
            {
                Log.Info($"{nameof(IsControllerAlive)} is false after {nameof(CheckMaintenanceEnabled)}");
                return;
            }

            // Stays true until association finishes (LoginAndAssociateSocialNetworkUser) or login
            // yields null. On the user-service path with a non-null user, this method does not
            // clear it.
            _settings.PendingLogin.Value = !SkipAssociation;

            var socialUserInfo = await TryLoginToSocialNetwork();
            if (!IsControllerAlive)
            {
                Log.Info($"{nameof(IsControllerAlive)} is false after {nameof(TryLoginToSocialNetwork)}");
                return;
            }
            
            // This path only stores the user in settings. No server login or account merge happens
            // here.
            if (_userServiceEnabled)
            {
                TryUpdateSocialUser(socialUserInfo);
            }
            else
            {
                await LoginAndAssociateSocialNetworkUser(socialUserInfo);
            }

            if (socialUserInfo == null)
            {
                _settings.PendingLogin.Value = false;
            }

            // Exactly one of the succeeded or failed events is logged per run. A null user counts
            // as failed even if a popup handled the error.
            _analytics.LogEvent(socialUserInfo != null ? LoadingEvents.LoginSucceededEvent() : LoadingEvents.LoginFailedEvent());
            if (socialUserInfo != null)
            {
                _eventBusPublisher.Publish("SM.SocialLogin", "SocialLoginCompleted",
                    new SocialLoginEvent(Contracts.Session.LoginMode.Facebook, socialUserInfo));
            }
            // Runs on both outcomes, so callers awaiting this controller always get a result,
            // possibly null.
            Complete(socialUserInfo);
        }

        private Task<SocialNetworkUser> TryLoginToSocialNetwork()
        {
            // Each With call wraps the flow in a strategy. SocialNetworkLoginException and social
            // errors of type Unknown go to OnFacebookLoginException. No-internet failures retry
            // behind a popup tied to StopToken. Cancelled social errors go to
            // OnFacebookLoginCancelled. Other recoverable exceptions go to ShowFacebookErrorPopup.
            // The flow is built inside a lambda and invoked once.
            Func<Task<SocialNetworkUser>> loginFlow = () =>
                Exec.AsyncBlock(LoginToFacebook)
                    .With(func => _executionStrategies.ExecuteOnException<SocialNetworkLoginException, SocialNetworkUser>(func,
                        OnFacebookLoginException))
                    .With(func => _executionStrategies.ExecuteOnException<SocialNetworkException, SocialNetworkUser>(func, OnFacebookLoginException,
                        ex => ex.ErrorType == SocialErrorType.Unknown))
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, null, StopToken))
                    .With(func => _executionStrategies.ExecuteOnException<SocialNetworkException, SocialNetworkUser>(func,
                        OnFacebookLoginCancelled,
                        ex => ex.ErrorType == SocialErrorType.Cancelled))
                    .With(func => _executionStrategies.ExecuteOnRecoverableException(func, ShowFacebookErrorPopup))
                    .Build();

            return loginFlow();
        }

        /// <summary>
        /// Does nothing for a null user. Otherwise it stores the user, logs in, associates and
        /// clears PendingLogin inside a block that retries on no internet and swallows
        /// AppException. If an AppException is swallowed, the later steps are skipped and
        /// PendingLogin stays true.
        /// </summary>
        private async Task LoginAndAssociateSocialNetworkUser(SocialNetworkUser socialUser)
        {
            if (TryUpdateSocialUser(socialUser))
            {
                Func<Task> updateAccountFlow = () =>
                    Exec.AsyncBlock(async () =>
                    {
                        LoginResponse loginRes = await LoginAsSocialUser(socialUser);
                        await AssociateUserAccountWithSocial(socialUser, loginRes);
                        _settings.PendingLogin.Value = false;
                    })
                        .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, StopToken))
                        .With(func => _executionStrategies.IgnoreException<AppException>(func))
                        .Build();

                await updateAccountFlow();
            }
        }

        /// <summary>
        /// Returns false only for null, which lets callers skip server work. Otherwise the user is
        /// written to settings before any server call.
        /// </summary>
        private bool TryUpdateSocialUser(SocialNetworkUser socialUser)
        {
            if (socialUser == null)
                return false;

            _settings.Update(socialUser);

            return true;
        }

        private async Task<LoginResponse> LoginAsSocialUser(SocialNetworkUser socialUser)
        {
            var response = await _authenticationFacade.SocialLogin(socialUser.Id, socialUser.AccessToken);
            // A response with ErrorCode 1 raises UserRegistered for Facebook before the login data
            // is returned. Any other code returns Data without raising it.
            if (response.ErrorCode == 1L)
            {
                _eventAggregator.UserRegistered.Raise(Contracts.Session.LoginMode.Facebook);
            }
            return response.Data;
        }
        
        private async Task AssociateUserAccountWithSocial(SocialNetworkUser socialUser, LoginResponse loginResponse)
        {
            // The social session combines the server's user, session and token values with the
            // Facebook user id and the client type resolved for the Facebook platform.
            var socialServerSession = ServerSession.CreateSocial(loginResponse.user_id, loginResponse.session_id, socialUser.Id,
                _clientTypeResolver.Resolve(Contracts.Session.LoginMode.Facebook.SocialPlatform), loginResponse.session_token);

            // A merge needs both a game session and a matching last login type. For example, with
            // a session and LastLoginType OneConnect, the OneConnect merge runs. With no session,
            // or any other login type, only AssociatedUserId is written.
            if (_gameSession != null && _appSettings.LastLoginType == LoginMode.OneConnect)
            {
                await MergeOneConnectWithFacebook(socialServerSession, socialUser);
            }
            else if (_gameSession != null && _appSettings.LastLoginType == LoginMode.Standalone)
            {
                await MergeStandaloneWithFacebook(socialServerSession, socialUser);
            }

            // Written only after any merge has been awaited, so a merge that throws leaves the
            // previous associated id in place.
            _settings.AssociatedUserId.Value = loginResponse.user_id;
        }

        private Task MergeOneConnectWithFacebook(ServerSession socialServerSession, SocialNetworkUser socialUser)
        {
            Log.Info(LogCategory.Application | LogCategory.ThirdParty | LogCategory.Social | LogCategory.Api | LogCategory.Network,
                "Associating OneConnect with SN " + socialUser.Id);

            // The OneConnect account is identified by the last login's stored user and session
            // ids, together with the current network profile.
            var oneConnectUserId = _appSettings.LastLoginUserId.Value;
            var oneConnectSessionId = _appSettings.LastLoginSessionId.Value;
            var sessionToken = _authenticationFacade.MergeOneConnectWithFacebook(socialServerSession, oneConnectUserId, oneConnectSessionId,
                socialUser.AccessToken, socialUser.Id, _oneConnectProfileProvider.NetworkProfile);


            return sessionToken;
        }

        private Task MergeStandaloneWithFacebook(ServerSession socialServerSession, SocialNetworkUser socialUser)
        {
            Log.Info(LogCategory.Application | LogCategory.ThirdParty | LogCategory.Social | LogCategory.Api | LogCategory.Network,
                "Associating SA with SN " + socialUser.Id);

            // If the last login type is not Standalone, null ids are passed to the merge instead
            // of the stored last-login values.
            var useLastLogin = _appSettings.LastLoginType == LoginMode.Standalone;
            var standaloneUserId = useLastLogin ? _appSettings.LastLoginUserId.Value : null;
            var standaloneSessionId = useLastLogin ? _appSettings.LastLoginSessionId.Value : null;
            var sessionToken = _authenticationFacade.MergeStandaloneWithFacebook(socialServerSession, standaloneUserId, standaloneSessionId,
                socialUser.AccessToken, socialUser.Id);

            return sessionToken;
        }

        /// <summary>
        /// After the user dismisses the popup, the status service starts polling. When Facebook
        /// answers, FacebookStatusController can retry the login. Polling is skipped if the
        /// controller stopped while the popup was open.
        /// </summary>
        private async Task OnFacebookLoginException()
        {
            await this.CreateAndShowPopup<GenericPopupResult, AbstractNode>(_overlayFactory, () =>
                _uiFactory.CreateAndInitialize<SmallGenericPopup>()
                    .WithoutCloseButton()
                    .WithOneButton(AppResources.Popup_OnFacebookLoginException_Button)
                    .WithOneLineTitle(AppResources.Popups_title_OopsWithDots, string.Format(AppResources.Popup_OnFacebookLoginException, "\r\n")));

            if (IsControllerAlive)
            {
                _facebookStatusService.StartChecking();
            }
        }

        private async Task OnFacebookLoginCancelled()
        {
            bool hasFlagSupport;
            // Both a missing key and a false value return without a popup, so a cancelled login
            // then completes silently.
            if (!_dynamicConfig.TryGet("facebook:handle_cancelled_login", out hasFlagSupport))
            {
                Log.Info("The key 'handle_cancelled_login' is not defined in dynamic config.");
                return;
            }

            if (!hasFlagSupport)
            {
                Log.Info("Blocked FB app handler is turned off in dynamic config.");
                return;
            }

            var popup = await _uiFactory.CreateAndInitializeAsync<ConnectionLostGenericPopup>();
            popup.WithLoginErrorText();
            // Only a completed popup on a live controller acts. The left button opens a Facebook
            // help page in the browser, and any other result does nothing.
            var result = await this.ShowPopup(popup, ViewContext);
            if (IsControllerAlive && result.IsCompleted)
            {
                if (result.Result == GenericPopupResult.Left)
                {
                    _browser.BrowseUri("https://www.facebook.com/help/105487009541643");
                }
            }
        }

        /// <summary>
        /// Logs a started event, authenticates behind a loading overlay, converts the user and
        /// publishes its tokens, then logs success with the granted permissions joined by commas.
        /// </summary>
        private async Task<SocialNetworkUser> LoginToFacebook()
        {
            SocialNetworkUser user;
            try
            {
                _analytics.LogEvent(ES.FacebookLoginEvent("LOGIN_SCREEN_PROCESS_STARTED", Source ?? "unknown", string.Empty, string.Empty, "0", _facebook.Api));
                FacebookUser fbUser;
                // Disposing the overlay at the end of the using block removes it even when
                // Authenticate throws.
                using (_overlayFactory.Show(ViewContext))
                {
                    fbUser = await _facebook.Authenticate(AllPermissions, IgnoreCachedToken);
                }
                user = _userConverter.Convert(fbUser);
                // Copies both tokens into the shared token provider, so other services can call
                // Facebook with this login.
                _facebookTokenProvider.AccessToken = user.AccessToken;
                _facebookTokenProvider.AuthorizationToken = user.AuthorizationToken;
                _analytics.LogEvent(ES.FacebookLoginEvent("LOGIN_SCREEN_SUCCESS", Source ?? "unknown", string.Join(",", _facebook.GrantedPermissions),
                    string.Empty, "0", _facebook.Api));
            }
            catch(SocialNetworkException)
            {
                // Records the decline, then rethrows unchanged so the strategies in
                // TryLoginToSocialNetwork choose the popup or retry.
                _analytics.LogEvent(ES.FacebookLoginEvent("LOGIN_SCREEN_DECLINE", Source ?? "unknown", string.Empty, string.Empty, "0", _facebook.Api));
                throw;
            }

            return user;
        }

        private Task ShowFacebookErrorPopup()
        {
            Log.Warn(LogCategory.Application| LogCategory.ThirdParty| LogCategory.Social| LogCategory.Api| LogCategory.Network,
                "User login to facebook failed!");
            // The contact-support command runs with this controller as its host. The returned task
            // completes when that command finishes.
            return _commandFactory.Get<ContactSupportCommand>().Execute(this);
        }

        private async Task CheckMaintenanceEnabled()
        {
            // OnStart does not go on until the maintenance controller completes.
            await this.CreateAndAddController<MaintenanceModeController, Unit>(_controllerFactory, _overlayFactory);
        }

        protected override void OnStop() {}

        /// <summary>
        /// Undoes the constructor: disposes the view context and drops the UserLoggedIn
        /// subscription.
        /// </summary>
        protected override void OnDispose()
        {
            ViewContext.Dispose();
            _eventAggregator.UserLoggedIn.Unsubscribe(OnUserLogedIn);
        }
    }

    /// <summary>
    /// Restarts Facebook login once the status service reports success. It is subscribed only
    /// between OnStart and OnStop.
    /// </summary>
    public class FacebookStatusController : ControllerBase
    {
        private readonly IFacebookStatusService _facebookStatusService;
        private readonly IControllerFactory _controllerContext;
        private readonly IOverlayFactory _overlayFactory;
        private readonly UIFactory _uiFactory;
        private readonly GenericCommandProxy _commandProxy;

        public override bool HasFastInitialization { get { return true; } }

        public FacebookStatusController(IFacebookStatusService facebookStatusService, IControllerFactory controllerContext,
            IAnonimusOverlayFactory overlayFactory, UIFactory uiFactory, GenericCommandProxy commandProxy)
        {
            _facebookStatusService = facebookStatusService;
            _controllerContext = controllerContext;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
            _commandProxy = commandProxy;
        }

        protected override void OnInitialize() {}

        protected override void OnStart()
        {
            _facebookStatusService.FacebookStatusSuccess += OnConnectToFacebokPossible;
        }

        /// <summary>
        /// The async void handler checks IsControllerAlive before starting and after each await. A
        /// controller stopped during the popup or the IDFA step does not start a login.
        /// </summary>
        private async void OnConnectToFacebokPossible()
        {
            if (!IsControllerAlive)
            {
                return;
            }

            await ShowPopup();
            if (IsControllerAlive)
            {
                var parameters = new ShowIdfaCommandParams() { ViewContext = ViewContext, StopToken = StopToken };
                await _commandProxy.Execute("IdfaTopic", "ShowIdfa", parameters);
            }

            if (IsControllerAlive)
            {
                // Tags the new login controller's analytics with this controller's source name.
                await this.CreateAndAddController<FacebookLoginController, SocialNetworkUser>(_controllerContext, _overlayFactory, c => c.Source = "FacebookStatusController");
            }
        }

        private Task ShowPopup()
        {
            return this.CreateAndShowPopup<GenericPopupResult, AbstractNode>(_overlayFactory, () =>
                _uiFactory.CreateAndInitialize<SmallGenericPopup>()
                    .WithoutCloseButton()
                    .WithOneButton(AppResources.Popup_OnFacebookLoginPossible_Button)
                    .WithOneLineTitle(AppResources.Popups_title_YAY, string.Format(AppResources.Popup_OnFacebookLoginPossible, "\r\n")));
        }

        protected override void OnStop()
        {
            _facebookStatusService.FacebookStatusSuccess -= OnConnectToFacebokPossible;
        }

        protected override void OnDispose()
        {
            // Disposing the status service also stops its poller.
            _facebookStatusService.DisposeIfNotNull();
        }
    }
}
