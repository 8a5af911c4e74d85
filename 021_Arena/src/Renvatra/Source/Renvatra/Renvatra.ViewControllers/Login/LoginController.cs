/*
 * Runs the startup login flow and hands the resulting game session back to the caller through the
 * LoginResult task. OnInitialize builds the root view, view context, result source and the
 * execution strategy that every login attempt runs through, so it must run before OnStart. OnStart
 * picks a path from Mode and, for Normal, from the last login type. That path is an automatic
 * social or standalone login, the login screen, or an error or connection popup shown above the
 * login screen. The Facebook and Later buttons start further attempts through the same strategy.
 * Each successful login goes through OnLogIn, which does the post-login bookkeeping and completes
 * LoginResult.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Scene;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Env;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Arena.Login.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.AdWords;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Utils;
using XLog;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.API;
using Evtero;
using Evtero.Content;
using EventStreaming;
using SYDENOR.Common;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Login.API.Model;

namespace BRITEVEX.Arena.Login
{
    public class LoginController : ControllerBase
    {
        /// <summary>
        /// Carries the session produced by a successful login, together with the controller that
        /// produced it.
        /// </summary>
        public class Result : ControllerResultBase
        {
            public Result(ControllerBase controller, GameSession session)
                : base(controller)
            {
                Session = session;
            }

            public GameSession Session { get; private set; }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("LoginController");

        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly ViewContext.Factory _viewContextFactory;
        private readonly AdWordsTracker _adWordsTracker;
        private readonly ParamsMapperBase _paramsMapper;
        private readonly Navigator _navigator;

        private readonly ISocialNetwork _socialNetwork;
        private readonly IApplicationMarketplace _applicationMarketplace;
        private readonly RenvatraGame _game;
        private readonly ControllerFactory _controllerFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly AppSettings _settings;
        private readonly SocialNetworkSettings _socialNetworkSettings;
        private readonly Lazy<GamerSettings> _gamerSettings;
        private readonly LobbyRawApi _lobbyRawApi;
        private readonly AuthenticationFacade _authenticationFacade;
        private readonly IEventStreaming _es;

        /// <summary>
        /// Created in OnInitialize and completed only from OnLogIn through SetResult, which a
        /// TaskCompletionSource accepts once. A cancelled or failed login leaves it pending.
        /// </summary>
        private TaskCompletionSource<Result> _loginResultSource;
        /// <summary>
        /// Every login attempt runs inside this strategy, so failures end in a popup, a retry or
        /// the login screen rather than escaping the controller.
        /// </summary>
        private ExecStrategy _loginExecStrategy;

        /// <summary>
        /// Stays null until ShowLoginScreen has created the screen. That null check keeps the
        /// screen and its click handlers from being set up more than once.
        /// </summary>
        private LoginScreen _loginScreen;

        /// <summary>
        /// Parent scene object for the controller's views. It is drawn at order 1000 and added to
        /// the Canvas in OnStart.
        /// </summary>
        private SceneObject _rootView;

        #region LoginResult

        /// <summary>
        /// Reading this before OnInitialize throws NullReferenceException, because the source is
        /// not created until then.
        /// </summary>
        public Task<Result> LoginResult
        {
            get { return _loginResultSource.Task; }
        }

        #endregion

        #region HasFastInitialization

        public override bool HasFastInitialization
        {
            get { return true; }
        }

        #endregion

        #region SocialNetworkUser

        /// <summary>
        /// Must be set before OnStart in ForceSocialLogin mode, since that path reads its Id
        /// without a null check. NormalSocialLogin tolerates null and only uses it in log text.
        /// </summary>
        public SocialNetworkUserInfo SocialNetworkUser;

        #endregion

        #region Mode

        /// <summary>
        /// Selects the branch taken in OnStart. OnLogIn also reads it, logging
        /// time-to-successful-login only in Normal mode.
        /// </summary>
        public LoginScreenMode Mode;

        #endregion

        public LoginController(ISocialNetwork socialNetwork, IApplicationMarketplace applicationMarketplace, RenvatraGame game, ControllerFactory controllerFactory, RenvatraAnalytics analytics, AppSettings settings, SocialNetworkSettings socialNetworkSettings, Lazy<GamerSettings> gamerSettings, LobbyRawApi lobbyRawApi, AuthenticationFacade authFacade, UIFactory uiFactory, IOverlayFactory overlayFactory, ExecutionStrategies executionStrategies, ViewContext.Factory viewContextFactory, AdWordsTracker adWordsTracker, ParamsMapperBase paramsMapper, Navigator navigator, IEventStreaming es)
        {
            _socialNetwork = socialNetwork;
            _applicationMarketplace = applicationMarketplace;
            _game = game;
            _controllerFactory = controllerFactory;
            _analytics = analytics;
            _settings = settings;
            _socialNetworkSettings = socialNetworkSettings;
            _gamerSettings = gamerSettings;
            _lobbyRawApi = lobbyRawApi;
            _authenticationFacade = authFacade;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _executionStrategies = executionStrategies;
            _viewContextFactory = viewContextFactory;
            _adWordsTracker = adWordsTracker;
            _paramsMapper = paramsMapper;
            _navigator = navigator;
            _es = es;
        }

        #region Life Cycle

        protected override void OnInitialize()
        {
            _rootView = new SceneObject(_game)
            {
                DrawOrder = 1000
            };

            ViewContext = _viewContextFactory(_rootView);

            _loginResultSource = new TaskCompletionSource<Result>();

            // Each lambda wraps the login action with one handler. A SocialNetworkException whose
            // ErrorType is Cancelled reopens the login screen. A missing connection goes to a
            // reconnect popup tied to StopToken. ForceUpdateException goes to OnUpdateRequired and
            // ServerUnderMaintenanceException to OnMaintenance. Cancellation is ignored, and
            // recoverable exceptions go to OnError.
            _loginExecStrategy = Exec.CreateStrategy(
                action => _executionStrategies.ExecuteOnException<SocialNetworkException>(action, OpenLoginScreen, ex => ex.ErrorType == SocialErrorType.Cancelled),
                action => _executionStrategies.RetryIfNoInternetWithReconnectPopup(action, ViewContext, StopToken),
                action => _executionStrategies.ExecuteOnException<ForceUpdateException>(action, OnUpdateRequired),
                action => _executionStrategies.ExecuteOnException<ServerUnderMaintenanceException>(action, OnMaintenance),
                action => _executionStrategies.IgnoreCancellation(action),
                action => _executionStrategies.ExecuteOnRecoverableException(action, OnError)
            );
        }

        /// <summary>
        /// Puts the login screen behind a mandatory update popup. The marketplace update page opens
        /// only when the popup completes.
        /// </summary>
        private async Task OnUpdateRequired()
        {
            ShowLoginScreen(false);

            var _ = await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<RenvatraUpdateAvailablePopup>().AsMandatory());
            if (_.IsCompleted)
                _applicationMarketplace.OpenUpdatePage();
        }

        /// <summary>
        /// Puts the login screen behind the maintenance controller and waits until that controller
        /// finishes.
        /// </summary>
        private async Task OnMaintenance()
        {
            ShowLoginScreen(false);

            await this.CreateAndAddController<MaintenanceModeController, Unit>(_controllerFactory, _overlayFactory);
        }

        /// <summary>
        /// Creates the login screen on first call; later calls do nothing. It is async void, so
        /// callers continue before the screen exists. If creation does not complete, the field
        /// stays null and the next call tries again.
        /// </summary>
        private async void ShowLoginScreen(bool showSpinner = false)
        {
            if (_loginScreen == null)
            {
                OperationResult<LoginScreen> loginScreen;
                if (showSpinner)
                {
                    loginScreen = await this.Create(_overlayFactory, () => _uiFactory.CreateAndInitialize<LoginScreen>());
                }
                else
                {
                    loginScreen = await this.CreateWithoutOverlay(() => _uiFactory.CreateAndInitialize<LoginScreen>());
                }

                if (!loginScreen.IsCompleted)
                    return;

                _loginScreen = loginScreen.Result;

                // Button handlers are attached here once; both start new attempts through the
                // login strategy.
                _loginScreen.LaterClicked += OnLaterClicked;
                _loginScreen.FacebookClicked += OnFacebookClicked;

                Canvas.AddChild(_loginScreen);
                // The splash shown by the forced social path is hidden only once the login screen
                // is on the canvas.
                _navigator.Splash.Hide(ComponentRemoveMode.DelayedIfPossible);

                // The screen-shown analytics event fires once per created screen, not once per
                // call.
                _analytics.LogEvent(() => new LoginScreenEvent());
            }
        }

        /// <summary>
        /// Adapts ShowLoginScreen to the Task-returning handler shape the strategy takes. It
        /// returns before the screen is actually created.
        /// </summary>
        private async Task OpenLoginScreen()
        {
            ShowLoginScreen(false);
        }

        /// <summary>
        /// Async void, so OnStart's LetUserChooseAfterError branch does not wait for the popup. The
        /// popup's result is ignored and the login screen stays underneath.
        /// </summary>
        private async void OnError()
        {
            ShowLoginScreen(false);

            await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory
                .CreateAndInitialize<GenericPopup>()
                .WithOneButton(AppResources.Popups_btnName_Ok, AppResources.Popups_title_OopsEMark,
                    AppResources.Popups_sceneGenericPopup_line_SomethWentWrong, AppResources.Popups_line_PleaseTryAgainEMark));
        }

        /// <summary>
        /// Unlike OnError, this returns the popup task, so OnStart waits for the connection-lost
        /// popup to close.
        /// </summary>
        private Task OnConnectionError()
        {
            ShowLoginScreen(false);

            _es.SendEvent(new ConnectionLostPopupEvent());

            return this.CreateAndShowPopup(_overlayFactory, () =>
                _uiFactory
                    .CreateAndInitialize<ConnectionLostPopup>()
                    .SetLocalConnectionErrorText());
        }

        protected override async void OnStart()
        {
            // The root view is added before any popup or screen so the view context built on it is
            // on the canvas.
            Canvas.AddChild(_rootView);

            Log.Info(LogCategory.Application | LogCategory.Social | LogCategory.Init, string.Format("Starting Login Flow in {0} mode", Mode));

            // First-ever start only: HasUserAlreadyLoggedIn is set true by OnLogIn, so later
            // launches skip this timing.
            if (!_settings.HasUserAlreadyLoggedIn)
            {
                _analytics.LogTiming("time-to-login-screen");
            }

            _analytics.LogEvent(() => new LaunchedEvent());
            _adWordsTracker.TrackInstall();

            // The notification prompt appears only while the setting has no value. Any outcome
            // other than a completed Yes stores false, so dismissing the popup counts as No and
            // the prompt is not shown again.
            if (!_settings.NotificationsEnabled.HasValue)
            {
                var view =
                    await this.CreateAndShowPopupWithoutOverlay(
                        () => _uiFactory.CreateAndInitialize<AllowNotificationsPopup>());
                _settings.NotificationsEnabled.Value = view.IsCompleted && view.Result == YesNoPopupResult.Yes;
            }

            switch (Mode)
            {
                case LoginScreenMode.ForceSocialLogin:
                    // The splash stays up during the forced login. If the login fails, the
                    // strategy's handlers call ShowLoginScreen, which hides the splash once the
                    // screen is shown.
                    _navigator.Splash.Show();
                    await _loginExecStrategy.Run(ForceSocialLogin);
                    break;
                case LoginScreenMode.LetUserChoose:
                    ShowLoginScreen();
                    break;
                case LoginScreenMode.LetUserChooseAfterError:
                    OnError();
                    break;

                case LoginScreenMode.LetUserChooseAfterConnectionError:
                    await OnConnectionError();
                    break;

                case LoginScreenMode.Normal:
                    // The stored last login type decides the automatic path. Social uses the
                    // facade's cached social login and Standalone the device login; any other
                    // value falls back to the login screen without an automatic attempt.
                    if (_settings.LastLoginType.Value == LoginMode.Social)
                    {
                        await _loginExecStrategy.Run(NormalSocialLogin);
                    }
                    else if (_settings.LastLoginType.Value == LoginMode.Standalone)
                    {
                        await _loginExecStrategy.Run(async () =>
                        {
                            var session =
                                await
                                    _authenticationFacade.LoginWithStandalone(StopToken);

                            OnLogIn(session);

                        });
                    }
                    else
                        ShowLoginScreen();
                    break;
            }
        }

        /// <summary>
        /// Logs started, success and decline analytics around a social login for the given
        /// SocialNetworkUser. A SocialNetworkException is rethrown after logging so the strategy
        /// can handle it, for example by showing the login screen when the error is a cancellation.
        /// </summary>
        private async Task ForceSocialLogin()
        {
            try
            {
                Log.Debug(LogCategory.Social, string.Format("Force Social login {0}", SocialNetworkUser.Id));
                _analytics.LogEvent(() => new FacebookLoginEvent(
                    "LOGIN_SCREEN_PROCESS_STARTED",
                    "startup",
                    string.Empty,
                    string.Empty,
                    "0",
                    _authenticationFacade.Api));

                var session =
                    await
                        _authenticationFacade.LoginWithSocialNetwork(
                            this.SocialNetworkUser, StopToken);

                // OnLogIn is async void, so the success event below may be logged while OnLogIn is
                // still awaiting popups or permission checks.
                OnLogIn(session);

                _analytics.LogEvent(() => new FacebookLoginEvent(
                    "LOGIN_SCREEN_SUCCESS",
                    "startup",
                    string.Join(",", _authenticationFacade.GrantedPermissions),
                    string.Empty,
                    "0",
                    _authenticationFacade.Api));
            }
            catch (SocialNetworkException ex)
            {
                Log.Warn(LogCategory.Social, string.Format("Unable to force social login {0}", SocialNetworkUser.Id), ex);
                _analytics.LogEvent(() => new FacebookLoginEvent(
                    "LOGIN_SCREEN_DECLINE",
                    "startup",
                    string.Empty,
                    string.Empty,
                    "0",
                    _authenticationFacade.Api));
                throw;
            }
        }

        /// <summary>
        /// Same event sequence as ForceSocialLogin, but uses the facade overload that takes no
        /// user, so no SocialNetworkUser has to be supplied.
        /// </summary>
        private async Task NormalSocialLogin()
        {
            try
            {
                Log.Debug(LogCategory.Social, string.Format("Normal social login {0}", SocialNetworkUser == null ? "\"Unknown user\"" : SocialNetworkUser.Id));
                _analytics.LogEvent(() => new FacebookLoginEvent(
                                            "LOGIN_SCREEN_PROCESS_STARTED",
                                            "startup",
                                            string.Empty,
                                            string.Empty,
                                            "0",
                                            _authenticationFacade.Api));

                var session =
                    await
                        _authenticationFacade.LoginWithSocialNetwork(StopToken);

                OnLogIn(session);

                _analytics.LogEvent(() => new FacebookLoginEvent(
                    "LOGIN_SCREEN_SUCCESS",
                    "startup",
                    string.Join(",", _authenticationFacade.GrantedPermissions),
                    string.Empty,
                    "0",
                    _authenticationFacade.Api));

            }
            catch (SocialNetworkException ex)
            {
                Log.Warn(LogCategory.Social, string.Format("Unable to login {0}", SocialNetworkUser == null ? "\"Unknown user\"" : SocialNetworkUser.Id), ex);
                _analytics.LogEvent(() => new FacebookLoginEvent(
                    "LOGIN_SCREEN_DECLINE",
                    "startup",
                    string.Empty,
                    string.Empty,
                    "0",
                    _authenticationFacade.Api));
                throw;
            }
        }

        /// <summary>
        /// Post-login steps: optional update popup, launch count increment, social profile and
        /// permission bookkeeping, then completion of LoginResult. A cancellation ends it silently
        /// with the result still pending. An AppException is logged and shows the generic error
        /// popup over the login screen.
        /// </summary>
        private async void OnLogIn(GameSession session)
        {
            try
            {
                if (this.Mode == LoginScreenMode.Normal)
                {
                    _analytics.LogTiming("time-to-successful-login");
                }

                if (session.IsUpdatePossible)
                {
                    // Unlike OnUpdateRequired, this popup is optional; login continues whether or
                    // not the update page was opened.
                    var _ = await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<RenvatraUpdateAvailablePopup>().AsOptional());
                    if (_.IsCompleted)
                        _applicationMarketplace.OpenUpdatePage();
                }

                // Incremented once per successful login. The permission fields below store this
                // number, so with LaunchCount at 5 and friends permission granted,
                // LastLaunchWithFriendsPermission becomes 5.
                _gamerSettings.Value.LaunchCount.Value++;

                if (session.LoginMode == LoginMode.Social)
                {
                    // Only social sessions update the stored social network profile and permission
                    // launch numbers; standalone sessions skip this block.
                    _socialNetworkSettings.Update(session.SocialNetworkProfile);

                    if (await _socialNetwork.HasPermission(SocialNetworkPermission.Friends))
                        _gamerSettings.Value.LastLaunchWithFriendsPermission.Value = (int)_gamerSettings.Value.LaunchCount;

                    if (await _socialNetwork.HasPermission(SocialNetworkPermission.Email))
                        _gamerSettings.Value.LastLaunchWithEmailPermission.Value = (int)_gamerSettings.Value.LaunchCount;

                    if (await _socialNetwork.HasPermission(SocialNetworkPermission.Publish))
                        _gamerSettings.Value.LastLaunchWithPublishPermission.Value = (int)_gamerSettings.Value.LaunchCount;
                }

                Log.Debug(LogCategory.Application | LogCategory.Social, string.Format("LaunchCount is: {0}, LoginMode is: {1}",
                     _gamerSettings.Value.LaunchCount, session.LoginMode));

                // The flag is set before the result completes, so a caller reacting to LoginResult
                // already sees it.
                _settings.HasUserAlreadyLoggedIn = true;
                _loginResultSource.SetResult(new Result(this, session));
            }
            catch (OperationCanceledException)
            {
            }
            catch (Core.AppException ex)
            {
                Log.Warn(LogCategory.Application | LogCategory.Social, "Unable to complete login", ex);
                OnError();
            }
        }

        /// <summary>
        /// Only the login screen is removed here; the root view added in OnStart is left on the
        /// canvas.
        /// </summary>
        protected override void OnStop()
        {
            if (_loginScreen != null)
            {
                Canvas.RemoveChild(_loginScreen);
            }
        }

        /// <summary>
        /// Disposes the view context created in OnInitialize, so this assumes OnInitialize ran.
        /// </summary>
        protected override void OnDispose()
        {
            if (_loginScreen != null)
            {
                _loginScreen.Dispose();
            }

            ViewContext.Dispose();
        }

        /// <summary>
        /// Async void event handler. The strategy catches the handled failures, so the login screen
        /// stays up after a failed or cancelled attempt.
        /// </summary>
        private async void OnFacebookClicked()
        {
            Log.Info(LogCategory.Social | LogCategory.Event | LogCategory.Api, "User selected Facebook login");
            _analytics.LogEvent(() => new ALoginScreenButtonConnectEvent());

            await _loginExecStrategy.Run(LoginToFacebook);
        }

        /// <summary>
        /// First, under a blocking overlay, looks for a standalone account on this device and
        /// fetches its user info if one exists. That account is passed to
        /// SocialNetworkLoginController along with the source "startup". Only a completed, non-null
        /// social user continues to the server login.
        /// </summary>
        private async Task LoginToFacebook()
        {
            ServerSession standaloneServerSession = null;
            GetUserInfoResponse standaloneUserInfo = null;
            using (_overlayFactory.Show(ViewContext))
            {
                standaloneServerSession = await _authenticationFacade.TryGetStandaloneAccountForDevice();
                if (standaloneServerSession != null)
                    standaloneUserInfo = await _lobbyRawApi.GetUserInfo(standaloneServerSession);
            }

            var view =
                await this.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(_controllerFactory,
                    _overlayFactory, c =>
                    {
                        // StandaloneAccountInfo is null when the device has no standalone session.
                        c.StandaloneAccountInfo = standaloneServerSession != null
                            ? new AccountInfo(standaloneServerSession, standaloneUserInfo)
                            : null;
                        c.Source = "startup";
                    });

            if (view.IsCompleted && view.Result != null)
            {
                GameSession session;
                using (_overlayFactory.Show(ViewContext))
                {
                    _analytics.LogEvent(() => new FacebookLoginEvent(
                        "LOGIN_SCREEN_PROCESS_STARTED",
                        "startup",
                        string.Empty,
                        string.Empty,
                        "0",
                        _authenticationFacade.Api));

                    try
                    {
                        // A SocialNetworkException here is logged as a decline and rethrown to the
                        // strategy. The using block disposes the overlay before the strategy's
                        // handlers run.
                        session = await
                            _authenticationFacade.LoginWithSocialNetwork(view.Result, StopToken);

                        _analytics.LogEvent(() => new FacebookLoginEvent(
                            "LOGIN_SCREEN_SUCCESS",
                            "startup",
                            string.Join(",", _authenticationFacade.GrantedPermissions),
                            string.Empty,
                            "0",
                            _authenticationFacade.Api));
                    }
                    catch (SocialNetworkException ex)
                    {
                        Log.Warn(LogCategory.Social, "Unable login to Facebook", ex);
                        _analytics.LogEvent(() => new FacebookLoginEvent(
                            "LOGIN_SCREEN_DECLINE",
                            "startup",
                            string.Empty,
                            string.Empty,
                            "0",
                            _authenticationFacade.Api));
                        throw;
                    }
                }

                // Called after the overlay is disposed, so the update popup in OnLogIn is not
                // shown beneath a loading overlay.
                OnLogIn(session);
            }
        }

        /// <summary>
        /// Starts a standalone login through the same strategy as the Facebook button.
        /// </summary>
        private async void OnLaterClicked()
        {
            Log.Info(LogCategory.Application | LogCategory.Event, "User selected Standalone login");
            _analytics.LogEvent(() => new ALoginScreenButtonLaterEvent());

            await _loginExecStrategy.Run(LoginAsStandalone);
        }

        /// <summary>
        /// OnLogIn is started inside the overlay scope but not awaited, so the overlay is disposed
        /// once OnLogIn reaches its first await.
        /// </summary>
        private async Task LoginAsStandalone()
        {
            using (_overlayFactory.Show(ViewContext))
            {
                var session =
                    await _authenticationFacade.LoginWithStandalone(StopToken);

                OnLogIn(session);
            }
        }

        #endregion
    }
}
