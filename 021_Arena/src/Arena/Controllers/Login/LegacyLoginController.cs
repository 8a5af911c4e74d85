/*
 * Runs the startup login flow. On start it waits for a maintenance check, handles a deferred deep
 * link on first launch, and then picks a login from Mode and the saved last login type: social
 * network, OneConnect or standalone, done automatically or through a login screen whose buttons
 * start the same logins. Every login action runs through _loginExecStrategy, which sends specific
 * exceptions to handlers that show popups and mostly return to the login screen. A successful
 * GameSession goes through OnLogIn and CompleteLogin, which update settings and analytics before
 * completing the controller. After most awaits the code checks IsControllerAlive and stops if the
 * controller has gone away.
 */
using Autofac;
using Core;
using Core.Utils;
using ApiCommunication.Exceptions;
using EventBus;
using JsonParser.Implementation;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Shared;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Services.Messaging;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.Async;
using SYDENOR.Common.Env;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Controllers.Services;
using SYDENOR.Common.Controllers.ControllerProviders;
using BRITEVEX.Analytics;
using RenvatraAnalytics = BRITEVEX.Analytics.RenvatraAnalytics;
using BRITEVEX.Analytics.AdWords;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Common;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Analytics.EventStreaming.Services;
using BRITEVEX.Arena;
using BRITEVEX.Arena.Arena.Services;
using BRITEVEX.Arena.Arena.Deeplink;
using BRITEVEX.Arena.Bootstrap;
using BRITEVEX.Arena.Model;
using BRITEVEX.Arena.Network.ResponseDTO;
using BRITEVEX.Arena.Services;
using BRITEVEX.Arena.Services.Providers;
using BRITEVEX.Arena.Services.Structs;
using BRITEVEX.Arena.Social;
using BRITEVEX.Arena.SocialCommunication.EventStreaming.Services;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews;
using BRITEVEX.CommonViews.Contracts.Events;
using BRITEVEX.CommonViews.Contracts.Parameters;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.CommonViews.Items.Overlays;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.Utils;
using BRITEVEX.Login.API.Commands.Login;
using BRITEVEX.Login.API.Controller;
using BRITEVEX.Login.API.Model;
using BRITEVEX.Login.API.Provider;
using SM.Network.RequestConveyors;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Controllers;
using BRITEVEX.Shared.Controllers.LoadingErrors;
using BRITEVEX.Shared.Deeplinking;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.OneConnect.Controller;
using BRITEVEX.Shared.OneConnect.Event;
using BRITEVEX.Shared.OneConnect.Model;
using BRITEVEX.Shared.OneConnect.Service;
using BRITEVEX.Shared.Settings;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Social.Model;
using BRITEVEX.Social.OneConnect.Model;
using SocialNetwork;
using SocialNetwork.Permissions;
using BRITEVEX.Shared.Services.SPA.Settings;
using BRITEVEX.Arena.Login.UI;
using OneConnect.Exceptions;
using SocialNetwork.Facebook.Services;
using SocialNetwork.Features;
using BRITEVEX.Shared.ApplicationLoading;
using static BRITEVEX.TextResources.AppResources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Ext;
using System.Runtime.CompilerServices;
using BRITEVEX.TextResources;
using XLog;
using BRITEVEX.Arena.Login.Maintenance;
using IControllerFactory = BRITEVEX.AutofacExtensions.Factories.IControllerFactory;
using Navigator = BRITEVEX.CommonViews.Items.Navigator;
using ISocialNetwork = SocialNetwork.ISocialNetwork;
using OneConnectUserInfo = BRITEVEX.Social.OneConnect.Model.OneConnectUserInfo;
using LoginMode = BRITEVEX.Contracts.Session.LoginMode;
using PopupTextDescriptor = SYDENOR.Common.Utils.PopupTextDescriptor;
using LoginScreen = BRITEVEX.Arena.Login.UI.V3.LoginScreen;

#pragma warning disable 162

namespace BRITEVEX.Arena.Login
{
    /// <summary>
    /// Keeps at most one login screen at a time in _loginScreen. ShowLoginScreen creates it lazily
    /// and RemoveLoginScreen tears it down. Many error handlers call ShowLoginScreen, and it does
    /// nothing while a screen already exists.
    /// </summary>
    public class LegacyLoginController : LoginBaseController
    {
        #region vars

        private static readonly Logger Log = LogManager.Default.GetLogger("LegacyLoginController");
        private readonly IApplicationMarketplace _applicationMarketplace;
        private readonly RenvatraGame _game;
        private readonly IControllerFactory _controllerFactory;
        private readonly ICommandFactory _commandFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly IAppSettings _settings;
        private readonly OneConnectSettings _oneConnectSettings;
        private readonly ISocialNetworkSettings _socialNetworkSettings;
        /// <summary>
        /// Resolved on first access of Value, which only happens in CompleteLogin after a session
        /// exists.
        /// </summary>
        private readonly Lazy<IGamerSettings> _gamerSettings;
        private readonly AuthenticationFacade _authenticationFacade;
        private readonly IUIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        /// <summary>
        /// Chosen by ShowLoginScreen when showSpinner is false, which is the case for every call in
        /// this class. All popups use _overlayFactory instead.
        /// </summary>
        private readonly IOverlayFactory _invisibleOverlayFactory;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly ViewContext.Factory _viewContextFactory;
        private readonly AdWordsTracker _adWordsTracker;
        private readonly Navigator _navigator;
        private readonly EventStreamingInitializer _eventStreamingInitializer;
        private readonly DeeplinkingService _deeplinkingService;
        private readonly ParamsMapperBase _paramsMapper;
        private readonly SessionTrackingService _sessionTrackingService;
        private readonly ApplicationLoadingEventAggregator _appLoadingEventAggregator;
        private readonly LoginModeProvider.Factory _loginModeProviderFactory;
        private readonly ClientTypeProvider.Factory _clientTypeProviderFactory;
        private readonly IOneConnectService _oneConnectService;
        private readonly ISocialNetwork _socialNetwork;
        private readonly IPermissionsManager _permissionsManager;
        private readonly IEventStreamSocialEventsProvider _socialEventsProvider;
        private readonly MaintenanceErrorHandlerWaiter _maintenanceErrorHandlerWaiter;
        private readonly ISocialNetworkProfileProvider _profileProvider;
        private readonly IOneConnectProfileProvider _oneConnectProfileProvider;
        private readonly AppUpdateAvailabilityProvider _appUpdateAvailabilityProvider;
        private readonly IEventBusService _eventBus;
        private readonly SessionCredentialProvider _sessionCredentialProvider;
        /// <summary>
        /// Set while OnFacebookClicked is awaiting a Facebook login, so further taps are ignored
        /// until the strategy run returns.
        /// </summary>
        private bool _isFacebookLoginProcess;
        /// <summary>
        /// Built in OnInitialize. Every login action, whether started at startup or by a button,
        /// runs through it so its exceptions reach the handlers mapped there.
        /// </summary>
        private ExecStrategy _loginExecStrategy;
        /// <summary>
        /// Started when the login screen is first created. It is disposed and cleared in
        /// RemoveLoginScreen, so the tracked period lasts from creation until the screen is
        /// removed.
        /// </summary>
        private LoadingTimeTracker showLoginScreenTimeTracker;
        /// <summary>
        /// Null until a screen creation completes in ShowLoginScreen, and null again after
        /// RemoveLoginScreen. A non-null value makes ShowLoginScreen a no-op.
        /// </summary>
        private ILoginScreen _loginScreen;
        /// <summary>
        /// Created in OnInitialize and added to Canvas in OnStart. ViewContext, which is used by
        /// the reconnect retry and the contact-support command, is built on it.
        /// </summary>
        private ContainerNode _rootView;

        #endregion vars
        /// <summary>
        /// Stores every dependency in a field. Only uiFactory and overlayFactory are also passed to
        /// the base class. invisibleOverlayFactory arrives as the concrete InvisibleOverlayFactory
        /// but is kept as an IOverlayFactory.
        /// </summary>
        public LegacyLoginController(
            IApplicationMarketplace applicationMarketplace,
            RenvatraGame game,
            IControllerFactory controllerFactory,
            ICommandFactory commandFactory,
            RenvatraAnalytics analytics,
            IAppSettings settings,
            OneConnectSettings oneConnectSettings,
            ISocialNetworkSettings socialNetworkSettings,
            Lazy<IGamerSettings> gamerSettings,
            AuthenticationFacade authFacade,
            IUIFactory uiFactory,
            IOverlayFactory overlayFactory,
            InvisibleOverlayFactory invisibleOverlayFactory,
            ExecutionStrategies executionStrategies,
            ViewContext.Factory viewContextFactory,
            AdWordsTracker adWordsTracker,
            Navigator navigator,
            EventStreamingInitializer eventStreamingInitializer,
            DeeplinkingService deeplinkingService,
            ParamsMapperBase paramsMapper,
            SessionTrackingService sessionTrackingService,
            ApplicationLoadingEventAggregator appLoadingEventAggregator,
            LoginModeProvider.Factory loginModeProviderFactory,
            ClientTypeProvider.Factory clientTypeProviderFactory,
            IOneConnectService oneConnectService,
            ISocialNetwork socialNetwork,
            IPermissionsManager permissionsManager,
            IEventStreamSocialEventsProvider socialEventsProvider,
            MaintenanceErrorHandlerWaiter maintenanceErrorHandlerWaiter,
            ISocialNetworkProfileProvider profileProvider,
            IOneConnectProfileProvider oneConnectProfileProvider,
            AppUpdateAvailabilityProvider appUpdateAvailabilityProvider,
            IEventBusService eventBus,
            SessionCredentialProvider sessionCredentialProvider
            )
            : base(uiFactory, overlayFactory)
        {
            _applicationMarketplace = applicationMarketplace;
            _game = game;
            _controllerFactory = controllerFactory;
            _commandFactory = commandFactory;
            _analytics = analytics;
            _settings = settings;
            _oneConnectSettings = oneConnectSettings;
            _socialNetworkSettings = socialNetworkSettings;
            _gamerSettings = gamerSettings;
            _authenticationFacade = authFacade;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _invisibleOverlayFactory = invisibleOverlayFactory;
            _executionStrategies = executionStrategies;
            _viewContextFactory = viewContextFactory;
            _adWordsTracker = adWordsTracker;
            _navigator = navigator;
            _eventStreamingInitializer = eventStreamingInitializer;
            _deeplinkingService = deeplinkingService;
            _paramsMapper = paramsMapper;
            _sessionTrackingService = sessionTrackingService;
            _appLoadingEventAggregator = appLoadingEventAggregator;
            _loginModeProviderFactory = loginModeProviderFactory;
            _clientTypeProviderFactory = clientTypeProviderFactory;
            _oneConnectService = oneConnectService;
            _socialNetwork = socialNetwork;
            _permissionsManager = permissionsManager;
            _socialEventsProvider = socialEventsProvider;
            _maintenanceErrorHandlerWaiter = maintenanceErrorHandlerWaiter;
            _profileProvider = profileProvider;
            _oneConnectProfileProvider = oneConnectProfileProvider;
            _appUpdateAvailabilityProvider = appUpdateAvailabilityProvider;
            _eventBus = eventBus;
            _sessionCredentialProvider = sessionCredentialProvider;
        }

        public override bool HasFastInitialization
        {
            get { return true; }
        }

        /// <summary>
        /// The three LastLoginWas properties compare the saved LastLoginType with different
        /// LoginMode values, so at most one of them is true. They are virtual, so a subclass can
        /// override how the last login is read.
        /// </summary>
        protected virtual bool LastLoginWasStandalone
        {
            get { return _settings.LastLoginType == LoginMode.Standalone; }
        }

        protected virtual bool LastLoginWasSocial
        {
            // Social here means exactly LoginMode.Facebook.
            get { return _settings.LastLoginType == LoginMode.Facebook; }
        }

        protected virtual bool LastLoginWasOneConnect
        {
            get { return _settings.LastLoginType == LoginMode.OneConnect; }
        }

        /// <summary>
        /// Registers the child deeplinking controller, then builds the root view, its ViewContext
        /// named "Login", and the exception strategy. OnStart and every login path read _rootView,
        /// ViewContext and _loginExecStrategy, so all three must be set here.
        /// </summary>
        protected override void OnInitialize()
        {
            Log.Debug(LogCategory.Application, "OneConnectDeeplinkingController creating", null);
            var oneConnectDeeplinkingController = _controllerFactory.CreateEx<OneConnectDeeplinkingController>().Build();
            AddController(oneConnectDeeplinkingController);

            _rootView = new ContainerNode(_game) { DrawOrder = 1000 };
            ViewContext = _viewContextFactory(_rootView, "Login");

            // Maps exceptions from a wrapped login action to handlers. A social error of type
            // UserCanceled and a OneConnect cancellation reopen the login screen. Facebook login
            // errors and ConnectionRequired show the Facebook popup. OneConnect with no internet
            // goes to OnOneConnectUnavailable. No-internet errors retry behind a reconnect popup.
            // API error codes classed by ServerErrorRegistry go to the update, restricted,
            // maintenance or blocked handlers. Cancellation is ignored, and other recoverable
            // exceptions show the generic error popup.
            _loginExecStrategy = Exec.CreateStrategy(
                action => _executionStrategies.ExecuteOnException<SocialNetworkException>(action, OpenLoginScreen, ex => ex.ErrorType == SocialErrorType.UserCanceled),
                action => _executionStrategies.ExecuteOnException<SocialNetworkLoginException>(action, OnFacebookLoginException),
                action => _executionStrategies.ExecuteOnException<SocialNetworkException>(action, OnFacebookLoginException, ex => ex.ErrorType == SocialErrorType.ConnectionRequired),
                action => _executionStrategies.ExecuteOnException<OneConnectUserCanceledException>(action, OpenLoginScreen),
                action => _executionStrategies.ExecuteOnException<OneConnectNoInternetException>(action, OnOneConnectUnavailable),
                action => _executionStrategies.RetryIfNoInternetWithReconnectPopup(action, ViewContext, StopToken),
                action => _executionStrategies.ExecuteOnException<ApiResponseException>(action, OnUpdateRequired, apiEx => ServerErrorRegistry.IsForceUpdateError(apiEx.ErrorCode)),
                action => _executionStrategies.ExecuteOnException<ApiResponseException>(action, OnLoginRestricted, apiEx => ServerErrorRegistry.IsLoginRestrictedError(apiEx.ErrorCode)),
                action => _executionStrategies.ExecuteOnException<ApiResponseException>(action, OnMaintenanceError, apiEx => ServerErrorRegistry.IsMaintenanceError(apiEx.ErrorCode)),
                action => _executionStrategies.ExecuteOnException<ApiResponseException>(action, OnLoginBlocked, apiEx => ServerErrorRegistry.IsBlockedRequest(apiEx.ErrorCode)),
                action => _executionStrategies.IgnoreCancellation(action),
                action => _executionStrategies.ExecuteOnRecoverableException(action, OnError)
            );
        }

        /// <summary>
        /// Shows a one-button popup with no close button, its message formatted with a "\r\n" line
        /// break. The login screen is shown again only if the controller is still alive after the
        /// popup closes.
        /// </summary>
        private async Task OnFacebookLoginException()
        {
            await this.CreateAndShowPopup<GenericPopupResult, AbstractNode>(
                _overlayFactory, () => _uiFactory.CreateAndInitialize<SmallGenericPopup>()
                    .WithoutCloseButton()
                    .WithOneButton(Popup_OnFacebookLoginException_Button)
                    .WithOneLineTitle(Popups_title_OopsWithDots, string.Format(Popup_OnFacebookLoginException,"\r\n")));

            if(IsControllerAlive)
            {
                ShowLoginScreen();
            }
        }

        /// <summary>
        /// Shows the login screen first. It then passes a support text, with only its middle field
        /// set, to ContactSupportCommand. The command's task is returned so the strategy waits for
        /// it.
        /// </summary>
        private Task OnLoginRestricted()
        {
            ShowLoginScreen();

            var supportPopupDescriptor = new PopupTextDescriptor(string.Empty, string.Format(Popups_loginRestricted, "\r\n"), string.Empty);
            var errorPopupSettings = new ErrorPopupSettings(true, false, false);

            return _commandFactory.Get<BRITEVEX.Shared.ContactSupport.ContactSupportCommand>()
                .Execute(this, supportPopupDescriptor, ViewContext, errorPopupSettings);
        }

        /// <summary>
        /// Puts the login screen under a mandatory update popup. When the popup result completes it
        /// opens the marketplace update page, unless the controller stopped while waiting.
        /// </summary>
        private async Task OnUpdateRequired()
        {
            ShowLoginScreen();
            var result = await this.CreateAndShowPopup<Unit, AbstractNode>(
                    _overlayFactory, () => _uiFactory.CreateAndInitialize<RenvatraUpdateAvailablePopup>()
                    .AsMandatory());

            if (!IsControllerAlive)
            {
                Log.Info("IsControllerAlive is false in OnUpdateRequired");
                return;
            }

            if (result.IsCompleted)
            {
                _applicationMarketplace.OpenUpdatePage();
            }
        }

        /// <summary>
        /// Runs MaintenanceModeController as a child and waits for its Unit result. OnStart
        /// continues only after this returns.
        /// </summary>
        private async Task CheckMaintenanceEnabled()
        {
            await this.CreateAndAddController<MaintenanceModeController, Unit>(_controllerFactory, _overlayFactory);
        }

        /// <summary>
        /// Creates the screen only when none exists, so repeated calls from error handlers are
        /// harmless. As an async void method it returns to callers before the screen exists. If
        /// creation does not complete, _loginScreen stays null and a later call tries again.
        /// </summary>
        private async void ShowLoginScreen(bool showSpinner = false)
        {
            if (_loginScreen == null)
            {
                showLoginScreenTimeTracker = LoadingTimeTracker.TrackTimePeriod(LoadingTimeTracker.LoginControllerShowLoginScreen);
                var overlayFactory = showSpinner ? _overlayFactory : _invisibleOverlayFactory;
                _loginScreen = await CreateLoginScreen(overlayFactory);

                if (_loginScreen != null)
                {
                    // Returning here leaves the new screen in _loginScreen without handlers or a
                    // canvas parent. OnDispose still disposes it.
                    if (!IsControllerAlive)
                    {
                        Log.Info("IsControllerAlive is false in ShowLoginScreen");
                        return;
                    }
                    // These subscriptions are removed again in both RemoveLoginScreen and OnStop.
                    _loginScreen.LaterClicked += OnLaterClicked;
                    _loginScreen.FacebookClicked += OnFacebookClicked;
                    _loginScreen.OneConnectClicked += OnOneConnectClicked;
                    Canvas.AddChild(_loginScreen as AbstractNode);
                    // The splash screen is hidden only once the login screen is on the canvas.
                    // RemoveLoginScreen shows the splash again.
                    _navigator.ApplicationSplashScreenController.HideSplashScreen();
                    _analytics.LogEvent(LoadingEvents.LoginScreenEvent());
                }
            }
        }

        /// <summary>
        /// Uses LoginScreenWithOneConnect when the OneConnect feature is enabled, and otherwise the
        /// V3 LoginScreen aliased in the usings. Returns null when the creation result is not
        /// completed, which ShowLoginScreen treats as "no screen".
        /// </summary>
        private async Task<ILoginScreen> CreateLoginScreen(IOverlayFactory overlayFactory)
        {
            if (_oneConnectService.IsFeatureEnabled)
            {
                var screen = await this.Create(overlayFactory, () => _uiFactory.CreateAndInitialize<LoginScreenWithOneConnect>());
                if (screen.IsCompleted)
                {
                    return screen.Result;
                }
            }
            else
            {
                var screen = await this.Create(overlayFactory, () => _uiFactory.CreateAndInitialize<LoginScreen>());
                if (screen.IsCompleted)
                {
                    return screen.Result;
                }
            }

            return null;
        }

        /// <summary>
        /// Task-returning wrapper so ShowLoginScreen can serve as a strategy handler. The returned
        /// task is already complete and does not wait for the screen.
        /// </summary>
        private Task OpenLoginScreen()
        {
            ShowLoginScreen();

            return TaskUtils.CompletedTask;
        }

        /// <summary>
        /// Notifies the maintenance waiter and awaits its Waiter task when one is set. It then
        /// reruns the Normal-mode login choice whatever Mode is, so the login that hit maintenance
        /// is tried again after the wait.
        /// </summary>
        private async Task OnMaintenanceError()
        {
            _maintenanceErrorHandlerWaiter.OnMaintenanceError();

            if (_maintenanceErrorHandlerWaiter.Waiter != null)
            {
                await _maintenanceErrorHandlerWaiter.Waiter;
            }

            if (!IsControllerAlive)
            {
                return;
            }

            await ProcessLoginScreenModeNormal();
        }

        /// <summary>
        /// Reads the support id from the blocked-request body and publishes it on the event bus as
        /// "BlockedRequestError" on "SM.Arena". It then shows the generic error popup through
        /// OnError. A null exception does nothing.
        /// </summary>
        private async Task OnLoginBlocked(ApiResponseException exception)
        {
            if (exception == null)
            {
                return;
            }

            // exception.Result is parsed as JSON into BlockedRequestErrorDto. The support_id entry
            // of its service member is converted to a string for the published DTO.
            var responseData = JsonConvert.DeserializeObject<BlockedRequestErrorDto>(exception.Result);
            _eventBus.Publish("SM.Arena", "BlockedRequestError", new BlockedRequestErrorDto
            {
                SupportId = Convert.ToString(responseData.service["support_id"])
            });
            await OnError();
        }

        /// <summary>
        /// Shows the login screen behind a generic "something went wrong" popup. The popup is
        /// awaited, but its result is not used.
        /// </summary>
        private async Task OnError()
        {
            ShowLoginScreen();

            await this.CreateAndShowPopup<GenericPopupResult, AbstractNode>(
                    _overlayFactory, () => _uiFactory.CreateAndInitialize<GenericPopup>()
                        .WithOneButton(Popups_btnName_Ok,
                            Popups_title_OopsEMark,
                            Popups_sceneGenericPopup_line_SomethWentWrong,
                            Popups_line_PleaseTryAgainEMark));
        }

        /// <summary>
        /// Used for the shouldShowConnectionErrorScreen mode. It logs a CONNECTION_LOST_POPUP event
        /// and shows the connection-lost popup with its local connection text.
        /// </summary>
        private Task OnConnectionError()
        {
            ShowLoginScreen();

            _analytics.LogEvent(ES.Event("CONNECTION_LOST_POPUP"));

            return this.CreateAndShowPopup<Unit, AbstractNode>(
                    _overlayFactory, () => _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
                        .SetLocalConnectionErrorText());
        }

        /// <summary>
        /// With saved OneConnect credentials it retries through the whole strategy with
        /// ForceOneConnectLogin, so errors from the retry are routed by the same mappings again.
        /// Without saved credentials it shows the login screen and the generic popup.
        /// </summary>
        private async Task OnOneConnectUnavailable()
        {
            if (_oneConnectSettings.HasSavedCredentials)
            {
                // ForceOneConnectLogin reads OneConnectUser, so it is built here from the last
                // saved token.
                OneConnectUser = new OneConnectUserInfo(_oneConnectSettings.LastToken);
                await _loginExecStrategy.Run(ForceOneConnectLogin);
            }
            else
            {
                ShowLoginScreen();

                await this.CreateAndShowPopup<GenericPopupResult, AbstractNode>(
                    _overlayFactory,
                    () => _uiFactory.CreateAndInitialize<GenericPopup>()
                              .WithOneButton(
                                Popups_btnName_Ok,
                                Popups_title_OopsEMark,
                                Popups_sceneGenericPopup_line_SomethWentWrong,
                                Popups_line_PleaseTryAgainEMark));
            }
        }

        /// <summary>
        /// Adds the root view, waits for the maintenance check, and handles a deferred deep link
        /// only on first launch. Then it branches on Mode. The forced modes show the splash screen
        /// and run one login through the strategy. The screen modes show the login screen or an
        /// error popup. Normal logs the initial-selection event and defers to
        /// ProcessLoginScreenModeNormal. The using block times the whole body.
        /// </summary>
        protected override async void OnStart()
        {
            using (LoadingTimeTracker.TrackTimePeriod(LoadingTimeTracker.LoginControllerOnStart))
            {
                Canvas.AddChild(_rootView);
                Log.Info(LogCategory.Social | LogCategory.Application | LogCategory.Init,
                    $"Starting Login Flow in {Mode} mode");

                await CheckMaintenanceEnabled();
                if (!IsControllerAlive)
                {
                    Log.Info("IsControllerAlive is false after CheckMaintenanceEnabled");
                    return;
                }

                if (_settings.IsFirstLaunch)
                {
                    await ProcessDeferredDeepLink();
                    if (!IsControllerAlive)
                    {
                        Log.Info("IsControllerAlive is false after ProcessDeferredDeepLink");
                        return;
                    }
                }
                // Called on every start, outside the first-launch check.
                _adWordsTracker.TrackInstall();

                switch (Mode)
                {
                    case LoginScreenMode.shouldForceSocialLogin:
                        _navigator.ApplicationSplashScreenController.ShowSplashScreen();
                        await _loginExecStrategy.Run(ForceSocialLogin);
                        break;
                    case LoginScreenMode.shouldForceOneConnectLogin:
                        _navigator.ApplicationSplashScreenController.ShowSplashScreen();
                        await _loginExecStrategy.Run(ForceOneConnectLogin);
                        break;
                    case LoginScreenMode.shouldForceStandaloneLogin:
                        _navigator.ApplicationSplashScreenController.ShowSplashScreen();
                        await _loginExecStrategy.Run(StandaloneLogin);
                        break;
                    case LoginScreenMode.shouldShowLoginScreen:
                        ShowLoginScreen();
                        break;
                    case LoginScreenMode.shouldShowErrorScreen:
                        OnError();
                        break;
                    case LoginScreenMode.shouldShowConnectionErrorScreen:
                        await OnConnectionError();
                        break;
                    case LoginScreenMode.Normal:
                        // True when any of the three last-login types is saved or a social login
                        // is still pending. For example, a LastLoginType matching none of them
                        // with PendingLogin false gives false, which is logged as the string
                        // "False".
                        bool isPostRegistration = LastLoginWasSocial
                            || LastLoginWasOneConnect
                            || LastLoginWasStandalone
                            || _socialNetworkSettings.PendingLogin.Value;
                        _analytics.LogEvent(
                            _analytics.CreateEventBuilder(
                                    ES.InitialUserLoginModeSelectionEvent(isPostRegistration.ToString()))
                                .ApplyFunnel("loading").Build());
                        await ProcessLoginScreenModeNormal();
                        break;
                }
            }
        }

        /// <summary>
        /// The order of checks matters. A pending social login is resumed through LoginToFacebook
        /// before the saved type is looked at. A saved OneConnect type is used only while the
        /// feature is enabled; otherwise it matches no later branch and the login screen is shown.
        /// </summary>
        private async Task ProcessLoginScreenModeNormal()
        {
            if (_socialNetworkSettings.PendingLogin.Value)
            {
                Log.Info(LogCategory.Social | LogCategory.Event | LogCategory.Api,
                    "Continuing interrupted login to Facebook");
                await _loginExecStrategy.Run(LoginToFacebook);
            }
            else if (LastLoginWasSocial)
            {
                await _loginExecStrategy.Run(NormalSocialLogin);
            }
            else if (_oneConnectService.IsFeatureEnabled && LastLoginWasOneConnect)
            {
                await _loginExecStrategy.Run(NormalOneConnectLogin);
            }
            else if (LastLoginWasStandalone)
            {
                await _loginExecStrategy.Run(StandaloneLogin);
            }
            else
            {
                ShowLoginScreen();
            }
        }

        /// <summary>
        /// Fetches deferred link data and passes it to validation. A recoverable error yields
        /// string.Empty instead of throwing, so startup continues past this step.
        /// </summary>
        private async Task ProcessDeferredDeepLink()
        {
            var postbackDataRaw = await ReturnEmptyOnRecoverableError(() => _deeplinkingService.GetDeferredLinkData());
            _deeplinkingService.ValidateDeeplinkingPostbackData(postbackDataRaw);
        }

        /// <summary>
        /// Clears PendingLogin before logging in. ProcessLoginScreenModeNormal checks that flag
        /// before the saved login type.
        /// </summary>
        private async Task StandaloneLogin()
        {
            _socialNetworkSettings.PendingLogin.Value = false;
            var session = await _authenticationFacade.LoginWithStandalone(StopToken);
            if (!IsControllerAlive)
            {
                Log.Info("IsControllerAlive is false in StandaloneLogin");
                return;
            }
            await OnLogIn(session);
        }

        /// <summary>
        /// Logs in with the SocialNetworkUser already set on the controller. Start, success and
        /// decline analytics are tagged "startup". The success event is logged only after OnLogIn
        /// returns, and is skipped if the controller stopped. A SocialNetworkException is logged
        /// and rethrown so the strategy handles it.
        /// </summary>
        private async Task ForceSocialLogin()
        {
            try
            {
                Log.Debug(LogCategory.Social, $"Force Social login {SocialNetworkUser.Id}");
                _analytics.LogEvent(_socialEventsProvider.CreateLoginScreenProcessStartedEvent("startup"));
                var session = await _authenticationFacade.LoginWithSocialNetwork(SocialNetworkUser, StopToken);
                if (!IsControllerAlive)
                {
                    Log.Info("IsControllerAlive is false in ForceSocialLogin");
                    return;
                }
                await OnLogIn(session);
                _analytics.LogEvent(_socialEventsProvider.CreateLoginScreenSuccessEvent("startup"));
            }
            catch (SocialNetworkException socialEx)
            {
                Log.Warn(LogCategory.Social, $"Unable to force social login {SocialNetworkUser.Id}", socialEx);
                _analytics.LogEvent(_socialEventsProvider.CreateLoginScreenDeclineEvent("startup"));
                throw;
            }
        }

        /// <summary>
        /// Works like ForceSocialLogin but calls the facade overload without a user.
        /// SocialNetworkUser may be null here, so the log messages print a placeholder instead of
        /// an id.
        /// </summary>
        private async Task NormalSocialLogin()
        {
            try
            {
                Log.Debug(LogCategory.Social, $"Normal social login {((SocialNetworkUser == null) ? "\"Unknown user\"" : SocialNetworkUser.Id)}");
                _analytics.LogEvent(_socialEventsProvider.CreateLoginScreenProcessStartedEvent("startup"));
                var session = await _authenticationFacade.LoginWithSocialNetwork(StopToken);
                if (!IsControllerAlive)
                {
                    Log.Info("IsControllerAlive is false in NormalSocialLogin");
                    return;
                }
                await OnLogIn(session);
                _analytics.LogEvent(_socialEventsProvider.CreateLoginScreenSuccessEvent("startup"));
            }
            catch (SocialNetworkException socialEx)
            {
                Log.Warn(LogCategory.Social, $"Unable to login {((SocialNetworkUser == null) ? "\"Unknown user\"" : SocialNetworkUser.Id)}", socialEx);
                _analytics.LogEvent(_socialEventsProvider.CreateLoginScreenDeclineEvent("startup"));

                throw;
            }
        }

        /// <summary>
        /// Uses the OneConnectUser already set, either before start or by OnOneConnectUnavailable
        /// from the saved token. A OneConnectException is logged and rethrown to the strategy.
        /// </summary>
        private async Task ForceOneConnectLogin()
        {
            try
            {
                var session = await _authenticationFacade.LoginWithOneConnect(OneConnectUser, StopToken);
                if (!IsControllerAlive)
                {
                    Log.Info("IsControllerAlive is false in ForceOneConnectLogin");
                    return;
                }
                await OnLogIn(session);
            }
            catch (OneConnectException oneConnectEx)
            {
                Log.Warn(LogCategory.Social, "Unable to force oneconnect login", oneConnectEx);

                throw;
            }
        }

        /// <summary>
        /// Calls the facade overload without a user. A OneConnectException is logged and rethrown
        /// just as in ForceOneConnectLogin.
        /// </summary>
        private async Task NormalOneConnectLogin()
        {
            try
            {
                var session = await _authenticationFacade.LoginWithOneConnect(StopToken);
                if (!IsControllerAlive)
                {
                    Log.Info("IsControllerAlive is false in NormalOneConnectLogin");
                    return;
                }
                await OnLogIn(session);
            }
            catch (OneConnectException oneConnectEx)
            {
                Log.Warn(LogCategory.Social, "Unable to login OneConnect", oneConnectEx);

                throw;
            }
        }

        /// <summary>
        /// Common path for every successful session. If a new version is available it offers an
        /// optional update and opens the update page when the popup completes; login continues
        /// either way. It then removes the login screen and finishes through CompleteLogin.
        /// </summary>
        private async Task OnLogIn(GameSession session)
        {
            if(_appUpdateAvailabilityProvider.NewVersionIsAvailable)
            {
                var updateResult = await this.CreateAndShowPopup<Unit, AbstractNode>(
                _overlayFactory, () => _uiFactory.CreateAndInitialize<RenvatraUpdateAvailablePopup>()
                .AsOptional());

                if (updateResult.IsCompleted)
                {
                    _applicationMarketplace.OpenUpdatePage();
                }
            }

            if (!IsControllerAlive)
            {
                Log.Info("IsControllerAlive is false in OnLogIn");
                return;
            }

            // Removing the screen also shows the splash screen again while CompleteLogin runs.
            RemoveLoginScreen();

            await CompleteLogin(session);
        }

        /// <summary>
        /// Builds the login-mode and client-type providers for the session, starts event streaming,
        /// and records session tracking and completion analytics. Unless StopToken is cancelled, it
        /// then updates launch, profile and permission settings, marks the user as logged in,
        /// reports loading progress and completes with a successful result.
        /// </summary>
        private async Task CompleteLogin(GameSession session)
        {
            var providerFactory = _loginModeProviderFactory(session);
            _clientTypeProviderFactory(providerFactory);

            _eventStreamingInitializer.InitGameSession(session);
            await TrackSessionOnLoginComplete(session);
            LogCompleteLogin();
            LogMissmatchedGuids();
            // A cancellation seen after the tracking await skips all settings updates and never
            // completes the controller.
            if (StopToken.IsCancellationRequested)
            {
                return;
            }

            // The increment happens before the permission checks, so each LastLaunchWith value
            // stores this launch's count. For example, LaunchCount 4 becomes 5, and a granted
            // Email permission then records 5 for email.
            _gamerSettings.Value.LaunchCount.Value = _gamerSettings.Value.LaunchCount.Value + 1;
            // The social profile is stored only for modes with one. Permissions are queried only
            // when the mode requires them, with one awaited check per permission.
            if (session.LoginMode.HasSocialProfile)
            {
                _socialNetworkSettings.Update(_profileProvider.NetworkProfile);
                if (session.LoginMode.RequiresPermissions)
                {
                    if (await _permissionsManager.HasPermissionAsync(Permission.BasicInfo))
                    {
                        _gamerSettings.Value.LastLaunchWithFriendsPermission.Value = _gamerSettings.Value.LaunchCount;
                    }
                    if (await _permissionsManager.HasPermissionAsync(Permission.Email))
                    {
                        _gamerSettings.Value.LastLaunchWithEmailPermission.Value = _gamerSettings.Value.LaunchCount;
                    }
                    if (await _permissionsManager.HasPermissionAsync(Permission.WallShare))
                    {
                        _gamerSettings.Value.LastLaunchWithPublishPermission.Value = _gamerSettings.Value.LaunchCount;
                    }
                }
            }

            // The OneConnect profile is stored for every login mode, outside the social check.
            _oneConnectSettings.Update(_oneConnectProfileProvider.NetworkProfile);

            Log.Debug(LogCategory.Application | LogCategory.Social, $"LaunchCount is: {_gamerSettings.Value.LaunchCount}, LoginMode is: {session.LoginMode}");

            _settings.HasUserAlreadyLoggedIn = true;
            _appLoadingEventAggregator.UpdateLoadingProgress.Raise(ApplicationLoadingStep.LoggedInOrOnboarded);
            base.Complete(new SuccessfulLoginToUserServiceLoginResult(this));
        }

        /// <summary>
        /// Logs the tracking parameters with the session credential, then removes them only after
        /// logging finishes. If LogParams throws, RemoveParams is not reached.
        /// </summary>
        private async Task TrackSessionOnLoginComplete(IGameSession session)
        {
            await _sessionTrackingService.LogParams(_sessionCredentialProvider.GetSessionCredential(session), session);
            _sessionTrackingService.RemoveParams();
        }

        /// <summary>
        /// Labels completion "app_start" only in Normal mode; every forced or error mode counts as
        /// "relogin". The event carries the "loading" funnel and timer.
        /// </summary>
        private void LogCompleteLogin()
        {
            var loadingType = Mode == LoginScreenMode.Normal
                                  ? "app_start"
                                  : "relogin";
            _analytics.LogEvent(
                _analytics.CreateEventBuilder(ES.LoginCompleteEvent(loadingType))
                    .ApplyFunnel("loading")
                    .ApplyTimer("loading")
                    .Build());
        }

        /// <summary>
        /// Only unsubscribes the screen's handlers. The screen stays on the canvas until OnDispose
        /// disposes it.
        /// </summary>
        protected override void OnStop()
        {
            if (_loginScreen != null)
            {
                _loginScreen.LaterClicked -= OnLaterClicked;
                _loginScreen.FacebookClicked -= OnFacebookClicked;
                _loginScreen.OneConnectClicked -= OnOneConnectClicked;
            }
        }

        /// <summary>
        /// Shows the splash screen before taking the login screen off the canvas. It then
        /// unsubscribes, disposes and clears the screen and stops the show-time tracker. With no
        /// screen it does nothing, not even show the splash.
        /// </summary>
        private void RemoveLoginScreen()
        {
            if (_loginScreen != null)
            {
                _navigator.ApplicationSplashScreenController.ShowSplashScreen();
                Canvas.RemoveChild(_loginScreen as AbstractNode);
                _loginScreen.LaterClicked -= OnLaterClicked;
                _loginScreen.FacebookClicked -= OnFacebookClicked;
                _loginScreen.OneConnectClicked -= OnOneConnectClicked;
                _loginScreen.DisposeIfNotNull();
                _loginScreen = null;
                showLoginScreenTimeTracker?.Dispose();
                showLoginScreenTimeTracker = null;
            }
        }

        /// <summary>
        /// Taps made while a Facebook login is running are ignored. The flag is cleared once the
        /// strategy run returns, whichever handler dealt with an error.
        /// </summary>
        private async void OnFacebookClicked()
        {
            if (!_isFacebookLoginProcess)
            {
                _isFacebookLoginProcess = true;

                Log.Info(LogCategory.Social | LogCategory.Event | LogCategory.Api, "User selected Facebook login");
                _analytics.LogEvent(LoadingEvents.ALoginScreenButtonConnectEvent());

                await _loginExecStrategy.Run(LoginToFacebook);

                _isFacebookLoginProcess = false;
            }
        }

        /// <summary>
        /// Logs the same connect-button event as the Facebook button, then runs LoginToOneConnect
        /// through the strategy.
        /// </summary>
        private async void OnOneConnectClicked()
        {
            Log.Info(LogCategory.Social | LogCategory.Event | LogCategory.Api, "User selected OneConnect login");
            _analytics.LogEvent(LoadingEvents.ALoginScreenButtonConnectEvent());

            await _loginExecStrategy.Run(LoginToOneConnect);
        }

        /// <summary>
        /// Runs OneConnectLoginController as a child to obtain a user, then logs in with it. A
        /// result that did not complete or is null brings back the login screen instead.
        /// </summary>
        private async Task LoginToOneConnect()
        {
            var oneConnectUser = await this.CreateAndAddController<OneConnectLoginController, OneConnectUserInfo>(
                _controllerFactory, _overlayFactory, c => { });
            if (!IsControllerAlive)
            {
                return;
            }

            if (oneConnectUser.IsCompleted && oneConnectUser.Result != null)
            {
                var session = await _authenticationFacade.LoginWithOneConnect(oneConnectUser.Result, StopToken);
                if (!IsControllerAlive)
                {
                    return;
                }
                await OnLogIn(session);
            }
            else
            {
                ShowLoginScreen();
            }
        }

        /// <summary>
        /// Runs FacebookLoginController with Source "startup" to obtain a SocialNetworkUser, then
        /// logs in with it. It serves both button taps and resuming PendingLogin. The start,
        /// success and decline events wrap only the facade call. A missing user shows the login
        /// screen again.
        /// </summary>
        private async Task LoginToFacebook()
        {
            var loginController = await this.CreateAndAddController<FacebookLoginController, SocialNetworkUser>(
                            _controllerFactory, _overlayFactory, cf => cf.CreateEx<FacebookLoginController, GameSession>(null), c => c.Source = "startup");
            if (!IsControllerAlive)
            {
                return;
            }

            if(loginController.IsCompleted && loginController.Result != null)
            {
                GameSession session;
                try
                {
                    _analytics.LogEvent(_socialEventsProvider.CreateLoginScreenProcessStartedEvent("startup"));
                    session = await _authenticationFacade.LoginWithSocialNetwork(loginController.Result, StopToken);
                    _analytics.LogEvent(_socialEventsProvider.CreateLoginScreenSuccessEvent("startup"));
                }
                catch (SocialNetworkException socialEx)
                {
                    Log.Warn(LogCategory.Social, "Unable login to Facebook", socialEx);
                    _analytics.LogEvent(_socialEventsProvider.CreateLoginScreenDeclineEvent("startup"));

                    throw;
                }

                if (!IsControllerAlive)
                {
                    Log.Info("IsControllerAlive is false in LoginToFacebook.");
                    return;
                }
                await OnLogIn(session);
            }
            else
            {
                ShowLoginScreen();
            }
        }

        /// <summary>
        /// Logs the "later" button event and runs standalone login through the strategy. It is
        /// virtual, so a subclass can replace it.
        /// </summary>
        protected virtual async void OnLaterClicked()
        {
            Log.Info(LogCategory.Application | LogCategory.Event, "User selected Standalone login");
            _analytics.LogEvent(LoadingEvents.ALoginScreenButtonLaterEvent());

            await _loginExecStrategy.Run(StandaloneLogin);
        }

        /// <summary>
        /// Disposes the login screen if one is still held, along with the ViewContext created in
        /// OnInitialize.
        /// </summary>
        protected override void OnDispose()
        {
            _loginScreen.DisposeIfNotNull();
            ViewContext.Dispose();
        }

        /// <summary>
        /// When the secure and local GUID settings differ, it logs an error and an analytics event
        /// carrying both values. Equal values do nothing.
        /// </summary>
        private void LogMissmatchedGuids()
        {
            if (_settings.SecureGuid.Value != _settings.Guid.Value)
            {
                Log.Error($"GUID violation: securedGuid={_settings.SecureGuid.Value}, localGuid={_settings.Guid.Value}");
                _analytics.LogEvent(ES.GuidDissimilarKeychainEvent(_settings.SecureGuid.Value, _settings.Guid.Value));
            }
}

        /// <summary>
        /// Wraps func so that a recoverable exception yields string.Empty instead of a faulted
        /// task.
        /// </summary>
        private Task<string> ReturnEmptyOnRecoverableError(Func<Task<string>> func)
        {
            return _executionStrategies.ReturnOnRecoverableException(func, string.Empty);
        }
    }
}
