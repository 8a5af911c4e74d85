/*
 * Runs the signed-in part of the app as a root controller that ends by completing with an
 * AuthenticatedRootResult. Initialization adds a session monitor child and subscribes to event-bus
 * events for killed sessions, expiry, logout and the three login completions. Each handler maps
 * its login mode to a CompleteResult and completes. Start adds the slot composite root child,
 * whose own result is forwarded as this one, then awaits the first-pass flow child. If that flow
 * is cancelled or asks for relogin, the controller completes; otherwise it requests slot loading
 * and hands the auth scope, canvas and view context to the modules orchestrator.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using Autofac;
using EventBus;
using EventBus.Extensions;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Login.API.Events;
using BRITEVEX.Login.API.Model;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Bootstrap;
using BRITEVEX.Arena.SessionExpired;
using BRITEVEX.Orchestrator.Registration;
using XLog;
using SocialNetwork.Features;
using BRITEVEX.Social.OneConnect.Model;
using BRITEVEX.SocialLogin.API.Event;


namespace BRITEVEX.Arena.Init
{
    public class AuthenticatedRootController : ControllerWithResultBase<AuthenticatedRootResult>
    {
        private readonly ILifetimeScope _authScope;
        private readonly ControllerFactory _controllerFactory;
        private readonly ModulesOrchestrator _modulesOrchestrator;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IEventBusService _eventBusService;
        /// <summary>
        /// Tokens from every event-bus subscription made in OnInitialize. OnDispose disposes each
        /// one, so the handlers stay live after OnStop until the controller is disposed.
        /// </summary>
        private readonly List<IDisposable> _subscriptionTokens = new List<IDisposable>();
        private readonly ILoginModeProvider _loginModeProvider;
        private readonly RenvatraAnalytics _analytics;

        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(AuthenticatedRootController));
        public AuthenticatedRootController(ILifetimeScope authScope, 
                                           ControllerFactory controllerFactory,
                                           ModulesOrchestrator modulesOrchestrator, 
                                           IOverlayFactory overlayFactory,
                                           IEventBusService eventBusService,
                                           ILoginModeProvider loginModeProvider,
                                           RenvatraAnalytics analytics)
        {
            _authScope = authScope;
            _controllerFactory = controllerFactory;
            _modulesOrchestrator = modulesOrchestrator;
            _overlayFactory = overlayFactory;
            _eventBusService = eventBusService;
            _loginModeProvider = loginModeProvider;
            _analytics = analytics;
        }

        public override bool HasFastInitialization { get { return true; } }

        /// <summary>
        /// The session monitor is added before any subscription, and each of the six handlers below
        /// calls Complete with a result built from its event's login mode.
        /// </summary>
        protected override void OnInitialize()
        {
            AddSessionMonitor();

            _subscriptionTokens.Add(_eventBusService.Subscribe<LoginMode>("General", "SessionsKilled", OnSessionsKilled));
            
            _subscriptionTokens.Add(_eventBusService.Subscribe<SocialLoginEvent>("SM.SocialLogin", "SocialLoginCompleted",OnSocialLoginCompleted));
            _subscriptionTokens.Add(_eventBusService.Subscribe<StandaloneLoginEvent>("SM.SocialLogin", "StandaloneLoginCompleted",OnStandloneLoginCompleted));
            _subscriptionTokens.Add(_eventBusService.Subscribe<OneConnectLoginEvent>("SM.SocialLogin", "OneConnectLoginCompleted",OnOneConnectLoginCompleted));

            _subscriptionTokens.Add(_eventBusService.Subscribe<LogoutEvent>("General", "Logout",OnLogout));
            _subscriptionTokens.Add(_eventBusService.Subscribe<SessionExpiredEvent>("General", "SessionExpired",OnSessionExpired));
        }

        /// <summary>
        /// The SessionsKilled payload is the login mode itself, so the result kind comes from
        /// CompleteResultByLoginMode and the screen mode is left at its default.
        /// </summary>
        private void OnSessionsKilled(LoginMode loginMode)
        {
            var result = CompleteResultByLoginMode(loginMode);
            Complete(new AuthenticatedRootResult(this, result, loginMode));
        }

        private void OnSessionExpired(SessionExpiredEvent sessionExpiredEvent)
        {
            var result = CompleteResultByLoginMode(sessionExpiredEvent.ExpiredLoginMode);
            Complete(new AuthenticatedRootResult(this, result, sessionExpiredEvent.ExpiredLoginMode));
        }

        private void OnLogout(LogoutEvent logoutEvent)
        {
            // Logout always points to the first login page, whatever the login mode was.
            var result = new AuthenticatedRootResult(this, AuthenticatedRootResult.CompleteResult.Logout, logoutEvent.LoginMode, LoginScreenMode.FirstPage);
            Complete(result);
        }

        private void OnOneConnectLoginCompleted(OneConnectLoginEvent loginEvent)
        {
            // The event's User is cast to OneConnectUserInfo; any other non-null type makes the
            // cast throw InvalidCastException, while null passes through as a null user.
            var result = new AuthenticatedRootResult(this, AuthenticatedRootResult.CompleteResult.OneConnectLogin, loginEvent.LoginMode, LoginScreenMode.OneConnect, oneConnectUserInfo: (OneConnectUserInfo)loginEvent.User);
            Complete(result);
        }

        private void OnSocialLoginCompleted(SocialLoginEvent loginEvent)
        {
            // Unlike the OneConnect and standalone handlers, the screen mode here is derived from
            // the event's login mode, and the social user is passed on.
            var result = new AuthenticatedRootResult(this, AuthenticatedRootResult.CompleteResult.SocialLogin, loginEvent.LoginMode,
                GetLoginScreenModeByLoginMode(loginEvent.LoginMode), socialNetworkUser: loginEvent.User);
            Complete(result);
        }
        
        private void OnStandloneLoginCompleted(StandaloneLoginEvent loginEvent)
        {
            var result = new AuthenticatedRootResult(this, AuthenticatedRootResult.CompleteResult.StandaloneLogin, loginEvent.LoginMode, LoginScreenMode.Standalone);
            Complete(result);
        }

        /// <summary>
        /// Maps a login mode to its login screen mode. Both modes in the second branch share one
        /// screen, and any mode not listed returns default(LoginScreenMode), the enum's zero value.
        /// </summary>
        private LoginScreenMode GetLoginScreenModeByLoginMode(LoginMode loginMode)
        {
            var screenMode = default(LoginScreenMode);
            if (loginMode == LoginMode.Standalone)
            {
                screenMode = LoginScreenMode.Standalone;
            }
            else if (loginMode == LoginMode.Facebook || loginMode == LoginMode.FacebookStandalone)
            {
                screenMode = LoginScreenMode.Facebook;
            }
            else if (loginMode == LoginMode.OneConnect)
            {
                screenMode = LoginScreenMode.OneConnect;
            }
            else if (loginMode == LoginMode.Mailru)
            {
                screenMode = LoginScreenMode.MailRu;
            }
            else if (loginMode == LoginMode.Odnoklassniki)
            {
                screenMode = LoginScreenMode.Odnoklassniki;
            }
            else if (loginMode == LoginMode.Vkontakte)
            {
                screenMode = LoginScreenMode.Vkontakte;
            }
            else if (loginMode == LoginMode.SpilGames)
            {
                screenMode = LoginScreenMode.SpilGames;
            }
            else if (loginMode == LoginMode.YahooJapan)
            {
                screenMode = LoginScreenMode.YahooJapan;
            }
            return screenMode;
        }

        /// <summary>
        /// Standalone and OneConnect are checked before HasSocialProfile, so they keep their own
        /// result even if that flag is set for them. A mode matching none of the three branches
        /// falls back to Logout.
        /// </summary>
        private AuthenticatedRootResult.CompleteResult CompleteResultByLoginMode(LoginMode loginMode)
        {
            var result = AuthenticatedRootResult.CompleteResult.Logout;
            if (loginMode == LoginMode.Standalone)
            {
                result = AuthenticatedRootResult.CompleteResult.StandaloneLogin;
            }
            else if (loginMode == LoginMode.OneConnect)
            {
                result = AuthenticatedRootResult.CompleteResult.OneConnectLogin;
            }
            else if (loginMode.HasSocialProfile)
            {
                result = AuthenticatedRootResult.CompleteResult.SocialLogin;
            }

            return result;
        }

        protected override async void OnStart()
        {
            // The tracked period is disposed only when the using block ends, so it covers the
            // awaited first-pass flow as well as the setup before it.
            using (LoadingTimeTracker.TrackTimePeriod(LoadingTimeTracker.AuthenticatedRootControllerOnStart))
            {
                _analytics.LogEvent(ES.LoadingStepEvent(nameof(AuthenticatedRootController)));
                AddCompositeSlotRootController();

                var result = await this.CreateAndAddController<AuthenticatedFirstpassFlowController, FirstpassFlowResult>(
                    _controllerFactory,
                    _overlayFactory,
                    viewContext: ViewContext.CreateChild());

                // The await can resume after this controller has gone. If it is no longer alive,
                // nothing else runs: no result is completed and the orchestrator is not touched.
                if (IsControllerAlive == false)
                {
                    return;
                }

                // A cancelled first-pass flow and a completed one with ForceRelogin both end this
                // controller, with the result kind and login mode taken from the current login
                // mode provider.
                if (result.IsCancelled || (result.IsCompleted && result.Result == FirstpassFlowResult.ForceRelogin) )
                {
                    var signCompleteResult = CompleteResultByLoginMode(_loginModeProvider.Current);
                    Complete(new AuthenticatedRootResult(this, signCompleteResult, _loginModeProvider.Current));
                }
                else
                {
                    // This runs only on the normal path. Slot loading is requested, then the
                    // orchestrator receives the auth scope, canvas and view context before this
                    // controller is bound to its tag.
                    _eventBusService.PublishSimple("StartStopSlot", "SlotLoadingRequested");

                    InitializeModulesOrchestrator();
                    _modulesOrchestrator.BindControllerToTag(this, "AuthenticatedRootController");
                }
            }
        }

        private void InitializeModulesOrchestrator()
        {
            _modulesOrchestrator.Initialize(_authScope, Canvas, ViewContext);
        }

        protected override void OnStop()
        {
            // Stopping releases the orchestrator; event subscriptions are released separately in
            // OnDispose.
            _modulesOrchestrator.Dispose();
        }

        protected override void OnDispose()
        {
            foreach (var token in _subscriptionTokens)
            {
                token.Dispose();
            }
            
        }

        private void AddSessionMonitor()
        {
            // The monitor is built in the auth scope and shares this controller's view context;
            // Source is set to a fixed label for this caller.
            var controller = _controllerFactory.CreateEx<SessionMonitorController>(_authScope)
                .WithContext(ViewContext)
                .Set(c => c.Source = "relogin_in_root_controller")
                .Build();
            
            AddController(controller);   
        }

        private void AddCompositeSlotRootController()
        {
            // Built with a null scope and this controller's canvas and view context. A null from
            // Build throws, since the result wiring below needs the controller.
            var controller = _controllerFactory.CreateEx<SlotCompositeRootController>(null)
                .WithCanvas(Canvas)
                .WithContext(ViewContext)
                .Build();

            if (controller == null)
            {
                throw new Exception("SlotCompositeRootController creation failed.");
            }

            AddController(controller);
            // When the slot composite root completes, ProcessAuthenticatedRootControllerResult
            // re-issues its result as this controller's result.
            this.WaitForResult(controller.Result, ProcessAuthenticatedRootControllerResult);
        }

        private Task ProcessAuthenticatedRootControllerResult(AuthenticatedRootResult result)
        {
            // Only Result, LastLoginMode and Mode are copied, so any SocialNetworkUser or
            // OneConnectUserInfo in the child's result is not carried over.
            Complete(new AuthenticatedRootResult(this, result.Result, result.LastLoginMode, result.Mode));
            return Task.CompletedTask;
        }
    }
}
