/*
 * Reacts to social-network and game-session events while the controller is started, and answers
 * each by dispatching a bubbling logout or login event. OnStart subscribes and OnStop
 * unsubscribes. Each handler unsubscribes before it does anything else, so later events in the
 * same start cycle cause no second reaction. A social user change first runs the social network
 * login controller in a child view context. A session expiry can first show a relogin popup, then
 * re-raises login from the current session.
 */
using System.Runtime.CompilerServices;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Threading;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.Navigation.Events;
using SocialNetwork.Features;

namespace BRITEVEX.Arena.Arena.Arena
{
    using Game = Evtero.Game;
    public class SessionMonitorController : UIControllerBase
    {
        private readonly ControllerFactory _controllerFactory;
        private readonly UnauthorizedSessionHandler _unauthorizedSessionHandler;
        private readonly ISocialNetworkEventAggregator _socialNetworkEventAggregator;
        private readonly GameSession _gameSession;
        private readonly AutoLoginSettings _autoLoginSettings;
        private readonly Game _game;

        /// <summary>
        /// Copied onto the SocialNetworkLoginController created when the social network user
        /// changes.
        /// </summary>
        public string Source;

        public SessionMonitorController(UIFactory uiFactory,
                                        IOverlayFactory overlayFactory,
                                        ControllerFactory controllerFactory,
                                        UnauthorizedSessionHandler unauthorizedSessionHandler,
                                        ISocialNetworkEventAggregator socialNetworkEventAggregator,
                                        GameSession gameSession,
                                        AutoLoginSettings autoLoginSettings,
                                        Game game) : base(uiFactory , overlayFactory)
        {
            _controllerFactory = controllerFactory;
            _unauthorizedSessionHandler = unauthorizedSessionHandler;
            _socialNetworkEventAggregator = socialNetworkEventAggregator;
            _gameSession = gameSession;
            _autoLoginSettings = autoLoginSettings;
            _game = game;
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

        private void SubscribeToEvents()
        {
            // The social unauthorized and user-changed handlers are attached only when the login
            // mode allows the social profile to change; session expiry is always watched.
            if (_gameSession.LoginMode.SocialProfileCanChange)
            {
                _socialNetworkEventAggregator.UserUnauthorized.Subscribe(OnUserUnauthorizedInSocialNetwork);
                _socialNetworkEventAggregator.UserChanged.Subscribe(OnUserChangedInSocialNetwork);
            }

            _unauthorizedSessionHandler.GameSessionExpired += OnGameSessionExpired;
        }

        private void UnsubscribeFromEvents()
        {
            // Detaches both social handlers whether or not SubscribeToEvents attached them.
            _socialNetworkEventAggregator.UserUnauthorized.Unsubscribe(OnUserUnauthorizedInSocialNetwork);
            _socialNetworkEventAggregator.UserChanged.Unsubscribe(OnUserChangedInSocialNetwork);
            _unauthorizedSessionHandler.GameSessionExpired -= OnGameSessionExpired;
        }

        private void OnUserUnauthorizedInSocialNetwork()
        {
            // Detach before dispatching, so a following social or expiry event cannot dispatch a
            // second logout or login.
            UnsubscribeFromEvents();
            DispatchBubblingEvent(LogoutEvent.Default);
        }

        private async void OnUserChangedInSocialNetwork()
        {
            UnsubscribeFromEvents();

            // Later UI work, including creating the controller and popup, runs in the game thread
            // environment.
            await SwitchContext.To(_game.GameThreadEnvironment);

            // The child context is disposed only after the login controller has finished and the
            // resulting event has been dispatched.
            using (var viewContext = ViewContext.CreateChild())
            {
                var result = await this.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(
                                 _controllerFactory, OverlayFactory,
                                 c => c.Source = Source,
                                 viewContext: viewContext);

                // Social login needs both a completed result and a non-null user; an incomplete
                // result or a null user falls back to logout.
                if (result.IsCompleted && null != result.Result)
                {
                    DispatchBubblingEvent(new SocialLoginEvent(result.Result));
                }
                else
                {
                    DispatchBubblingEvent(LogoutEvent.Default);
                }
            }
        }

        private async void OnGameSessionExpired()
        {
            UnsubscribeFromEvents();

            await SwitchContext.To(_game.GameThreadEnvironment);

            // The popup is awaited, so the login event is raised only after the popup finishes;
            // with the setting off, login is raised at once.
            if (_autoLoginSettings.ShowForceReloginPopup)
            {
                await this.CreateAndShowPopup(OverlayFactory, GetShowReloginPopup);
            }

            RaiseLoginEvent();
        }

        /// <summary>
        /// Virtual so subclasses can choose the event. By default it reuses the session's existing
        /// network profile when the login mode has a social profile, and otherwise starts a
        /// standalone login.
        /// </summary>
        protected virtual void RaiseLoginEvent()
        {
            if (_gameSession.LoginMode.HasSocialProfile)
            {
                DispatchBubblingEvent(new SocialLoginEvent(_gameSession.NetworkProfile));
            }
            else
            {
                DispatchBubblingEvent(new StandaloneLoginEvent());
            }
        }

        private IContentViewWithResult<GenericPopupResult, AbstractNode> GetShowReloginPopup()
        {
            // Builds a small popup with a single OK button, a one-line title with a message, and
            // no close button.
            return UIFactory.CreateAndInitialize<SmallGenericPopup>()
                            .WithOneButton(TextResources.AppResources.Popups_btnName_Ok)
                            .WithOneLineTitle(TextResources.AppResources.Popups_title_WhereDidYouGo,
                                              TextResources.AppResources.Popups_message_ClickOkToRefresh)
                            .WithoutCloseButton();
        }

        public override bool HasFastInitialization
        {
            get
            {
                return true;
            }
        }

        protected override void OnDispose()
        {
        }
    }
}
