/*
 * Runs the OneConnect sign-in as a controller that completes with whatever DoLogin returns.
 * OnInitialize builds the view context, and OnStart awaits DoLogin, publishes a login-completed
 * event when user info comes back, then completes; OnDispose releases the view context. DoLogin
 * wraps the login in exception strategies: cancellations return silently, lost connections show a
 * connection-lost popup, and other OneConnect or browser errors run the contact-support command.
 * After authenticating, the token is stored for other services, and when the user service feature
 * is off the account is merged with the last standalone session.
 */
using System;
using System.Threading.Tasks;
using Browser.Ng.Exceptions;
using Core.Utils;
using OneConnect;
using OneConnect.Exceptions;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Model;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.UserService.Service;
using BRITEVEX.Social.OneConnect.Model;
using BRITEVEX.SocialLogin.API.Event;
using SMCommonViewsPopups = BRITEVEX.CommonViews.Popups;

namespace BRITEVEX.Shared.OneConnect.Controller
{
    public class OneConnectLoginController : ControllerWithResultBase<OneConnectUserInfo>
    {
        private readonly UIFactory _uiFactory;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly IOverlayFactory _overlayFactory;
        private readonly ViewContext.Factory _viewContextFactory;
        private readonly IOneConnect _oneConnect;
        private readonly AuthenticationFacade _authenticationFacade;
        private readonly IAppSettings _appSettings;
        private readonly ICommandFactory _commandFactory;
        private readonly IClientTypeResolver _clientTypeResolver;
        private readonly global::EventBus.IEventBusPublisher _eventBusPublisher;
        private readonly IOneConnectAccessTokenProvider _oneConnectAccessTokenProvider;
        /// <summary>
        /// Read once from the feature filter at construction. It decides whether LoginToOneConnect
        /// runs the standalone merge.
        /// </summary>
        private bool _userServiceEnabled;

        public OneConnectLoginController(UIFactory uiFactory, IExecutionStrategies executionStrategies, IOverlayFactory overlayFactory, ViewContext.Factory viewContextFactory, IOneConnect oneConnect, AuthenticationFacade authenticationFacade, IAppSettings appSettings, ICommandFactory commandFactory, IClientTypeResolver clientTypeResolver, global::EventBus.IEventBusPublisher eventBusPublisher, IOneConnectAccessTokenProvider oneConnectAccessTokenProvider, UserServiceFeatureFilter userServiceFeatureFilter)
        {
            _uiFactory = uiFactory;
            _executionStrategies = executionStrategies;
            _overlayFactory = overlayFactory;
            _viewContextFactory = viewContextFactory;
            _oneConnect = oneConnect;
            _authenticationFacade = authenticationFacade;
            _appSettings = appSettings;
            _commandFactory = commandFactory;
            _clientTypeResolver = clientTypeResolver;
            _eventBusPublisher = eventBusPublisher;
            _oneConnectAccessTokenProvider = oneConnectAccessTokenProvider;
            _userServiceEnabled = userServiceFeatureFilter.IsFeatureEnabled;
        }

        public override bool HasFastInitialization
        {
            get { return true; }
        }

        protected override void OnInitialize()
        {
            // The context created here hosts the overlays and popups shown during login and is
            // disposed in OnDispose.
            ViewContext = _viewContextFactory.Invoke(Canvas, "OneNetworkLogin");
        }

        protected override async void OnStart()
        {
            var userInfo = await DoLogin();

            // Null info skips the event, but Complete is still called with it.
            if (userInfo != null)
            {
                _eventBusPublisher.Publish("SM.SocialLogin", "OneConnectLoginCompleted", new OneConnectLoginEvent(LoginMode.OneConnect, userInfo));
            }

            Complete(userInfo);
        }

        protected override void OnStop()
        {}

        protected override void OnDispose()
        {
            ViewContext.Dispose();
        }

        private Task<OneConnectUserInfo> DoLogin()
        {
            // The cancellation and no-internet handlers are attached ahead of the general
            // BrowserException and OneConnectException handlers, with the recoverable-exception
            // handler last.
            return Exec.AsyncBlock(LoginToOneConnect)
                .With(func => _executionStrategies.ExecuteOnException<BrowserUserCancelledException, OneConnectUserInfo>(func, OnLoginCancelled))
                .With(func => _executionStrategies.ExecuteOnException<BrowserNoInternetException, OneConnectUserInfo>(func, OnConnectionLost))
                .With(func => _executionStrategies.ExecuteOnException<BrowserException, OneConnectUserInfo>(func, ShowErrorPopup, ShouldHandleExeption))
                .With(func => _executionStrategies.ExecuteOnException<OneConnectUserCanceledException, OneConnectUserInfo>(func, OnLoginCancelled))
                .With(func => _executionStrategies.ExecuteOnException<OneConnectExitCodeException, OneConnectUserInfo>(func, OnLoginCancelled))
                .With(func => _executionStrategies.ExecuteOnException<OneConnectNoInternetException, OneConnectUserInfo>(func, OnConnectionLost))
                .With(func => _executionStrategies.ExecuteOnException<OneConnectException, OneConnectUserInfo>(func, ShowErrorPopup, ShouldHandleExeption))
                .With(func => _executionStrategies.ExecuteOnRecoverableException(func, ShowErrorPopup))
                .Build();
        }

        private async Task<OneConnectUserInfo> LoginToOneConnect()
        {
            OneConnectId oneConnectId;
            // The overlay covers only the authentication await and is disposed before the token is
            // stored.
            using (_overlayFactory.Show(ViewContext))
            {
                oneConnectId = await _oneConnect.Authenticate();
            }
            // Stored before any merge, so the token provider has it even when the merge fails.
            _oneConnectAccessTokenProvider.AccessToken = oneConnectId.Token;
            var userInfo = new OneConnectUserInfo(oneConnectId.Token);

            if (!_userServiceEnabled)
            {
                // Recoverable merge failures become false and are only logged. Login still returns
                // the user info.
                var success = await Exec.AsyncBlock(() => MergeStandaloneWithOneConnect(userInfo))
                    .With(func => _executionStrategies.ReturnOnRecoverableException(func, false))
                    .Build();

                if (!success)
                {
                    Log.Warn(LogCategory.Social, "MergeStandaloneWithOneConnect has failed.");
                }
            }

            return userInfo;
        }

        private async Task<bool> MergeStandaloneWithOneConnect(OneConnectUserInfo oneConnectUserInfo)
        {
            // Standalone ids are passed only when the last login was standalone; otherwise both
            // are null.
            var mergeWithStandalone = _appSettings.LastLoginType == LoginMode.Standalone;
            var standaloneUserId = mergeWithStandalone ? _appSettings.LastLoginUserId.Value : null;
            var standaloneSessionId = mergeWithStandalone ? _appSettings.LastLoginSessionId.Value : null;

            // Logs in to the server with the OneConnect token, builds a server session from the
            // returned user id, session id and session token, then merges. Exceptions propagate to
            // the recoverable handler in LoginToOneConnect, so true here means both awaited calls
            // finished.
            var response = await _authenticationFacade.OneConnectLogin(oneConnectUserInfo.Token);
            var clientType = _clientTypeResolver.Resolve(LoginMode.OneConnect.SocialPlatform);
            var serverSession = ServerSession.CreateOneConnect(response.Data.user_id, response.Data.session_id, clientType, response.Data.session_token);
            await _authenticationFacade.MergeStandaloneWithOneConnect(serverSession, standaloneUserId, standaloneSessionId, oneConnectUserInfo);

            return true;
        }

        private bool ShouldHandleExeption<T>(T ex) where T : Exception
        {
            Log.Error(ex.Message, ex);
            return true;
        }

        private Task OnLoginCancelled()
        {
            // Cancelling shows nothing and just completes the handler.
            return TaskUtils.CompletedTask;
        }

        private Task OnConnectionLost()
        {
            // Shows the connection-lost popup with the generic and local-connection error texts.
            return this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<SMCommonViewsPopups.ConnectionLostPopup>()
                .SetGenericErrorText()
                .SetLocalConnectionErrorText());
        }

        private Task ShowErrorPopup()
        {
            // General login errors run the contact support command with this controller as its
            // host.
            return _commandFactory.Get<BRITEVEX.Shared.ContactSupport.ContactSupportCommand>().Execute(this);
        }

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("OneConnectLoginController");
    }
}
