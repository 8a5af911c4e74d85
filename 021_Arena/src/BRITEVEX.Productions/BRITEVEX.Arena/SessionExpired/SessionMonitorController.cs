/*
 * Watches for the player's session ending and turns that into published events. On start it
 * subscribes to the session-expired notice, and also to social-network unauthorized and
 * user-changed notices when the login mode lets the social profile change; on stop it
 * unsubscribes. Each handler first unsubscribes everything, so it reacts at most once. It then
 * publishes Logout, or tries a Facebook login and publishes Logout if that returns null, or
 * optionally shows a relogin popup before publishing SessionExpired.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Threading;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Login.API.Events;
using BRITEVEX.Relogin.Model;
using BRITEVEX.SocialLogin.API.Command;
using BRITEVEX.TextResources;
using SocialNetwork.Features;
using EventBus;

namespace BRITEVEX.Arena.SessionExpired
{
    public class SessionMonitorController : UIControllerBase
    {
        private const string ParentName = "AuthenticatedRootController";

        /// <summary>
        /// Passed with ParentName into SocialLoginParams. It must be set before a user change is
        /// handled, or the login receives whatever it holds then, which is null by default.
        /// </summary>
        public string Source;

        private readonly UnauthorizedSessionHandler _unauthorizedSessionHandler;
        private readonly ISocialNetworkEventAggregator _socialNetworkEventAggregator;
        private readonly IGameSession _gameSession;
        private readonly IAutoLoginSettings _autoLoginSettings;
        private readonly Evtero.Game _game;
        private readonly GenericCommandProxy _commandProxy;
        private readonly IEventBusPublisher _eventBusPublisher;

        public SessionMonitorController(
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            UnauthorizedSessionHandler unauthorizedSessionHandler,
            ISocialNetworkEventAggregator socialNetworkEventAggregator,
            IGameSession gameSession,
            IAutoLoginSettings autoLoginSettings,
            Evtero.Game game,
            GenericCommandProxy commandProxy,
            IEventBusPublisher eventBusPublisher) : base(uiFactory, overlayFactory)
        {
            _unauthorizedSessionHandler = unauthorizedSessionHandler;
            _socialNetworkEventAggregator = socialNetworkEventAggregator;
            _gameSession = gameSession;
            _autoLoginSettings = autoLoginSettings;
            _game = game;
            _commandProxy = commandProxy;
            _eventBusPublisher = eventBusPublisher;
        }

        public override bool HasFastInitialization {
            get { return true; }
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            SubscribeToEvents();
        }

        protected override void OnStop()
        {
            UnsubscribeFromEvents();
        }

        protected override void OnDispose()
        {
        }

        private void SubscribeToEvents()
        {
            // The social subscriptions depend on the login mode read at start, while the
            // unsubscribe path removes them unconditionally.
            if (_gameSession.LoginMode.SocialProfileCanChange)
            {
                _socialNetworkEventAggregator.UserUnauthorized.Subscribe(OnUserUnauthorizedInSocialNetwork);
                _socialNetworkEventAggregator.UserChanged.Subscribe(OnUserChangedInSocialNetwork);
            }
            _unauthorizedSessionHandler.GameSessionExpired += OnGameSessionExpired;
        }

        private void UnsubscribeFromEvents()
        {
            _socialNetworkEventAggregator.UserUnauthorized.Unsubscribe(OnUserUnauthorizedInSocialNetwork);
            _socialNetworkEventAggregator.UserChanged.Unsubscribe(OnUserChangedInSocialNetwork);
            _unauthorizedSessionHandler.GameSessionExpired -= OnGameSessionExpired;
        }

        private void OnUserUnauthorizedInSocialNetwork()
        {
            // Unsubscribing before publishing means a repeated notice cannot make this controller
            // publish Logout a second time.
            UnsubscribeFromEvents();
            _eventBusPublisher.Publish("General", "Logout", new LogoutEvent(_gameSession.LoginMode));
        }

        private async void OnUserChangedInSocialNetwork()
        {
            UnsubscribeFromEvents();
            // Both async handlers move to the game thread before continuing, then return early if
            // IsControllerAlive reports false by then, so no login or popup starts for a
            // controller that is no longer alive.
            await SwitchContext.To(_game.GameThreadEnvironment, false);
            if (!IsControllerAlive) return;

            await LoginToFacebook();
        }

        private async Task LoginToFacebook()
        {
            // The command is sent by name to the SM.SocialLogin handler. A null user means the
            // login produced no user, and the session then ends with Logout just as for an
            // unauthorized user.
            var socialNetworkUser = await _commandProxy.Execute<SocialNetworkUser, SocialLoginParams>(
                "SM.SocialLogin",
                "LoginToFacebook",
                new SocialLoginParams(ParentName, Source)
                );
            if (socialNetworkUser == null)
            {
                _eventBusPublisher.Publish("General", "Logout", new LogoutEvent(_gameSession.LoginMode));
            }
        }

        private async void OnGameSessionExpired()
        {
            UnsubscribeFromEvents();
            await SwitchContext.To(_game.GameThreadEnvironment, false);
            if (!IsControllerAlive) return;

            if (_autoLoginSettings.ShowForceReloginPopup)
            {
                // The popup is awaited, so SessionExpired is published only after it completes;
                // with ShowForceReloginPopup false the event is published at once.
                await this.CreateAndShowPopup(OverlayFactory,
                    () => UIFactory.CreateAndInitialize<SmallGenericPopup>()
                        .WithOneButton(AppResources.Popups_btnName_Ok)
                        .WithOneLineTitle(AppResources.Popups_title_WhereDidYouGo,
                            AppResources.Popups_message_ClickOkToRefresh)
                        .WithoutCloseButton());
            }
            _eventBusPublisher.Publish("General", "SessionExpired", new SessionExpiredEvent(_gameSession.LoginMode));
        }
    }
}
