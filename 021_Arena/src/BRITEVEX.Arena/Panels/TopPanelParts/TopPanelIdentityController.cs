/*
 * Picks which identity control the top panel shows: a OneConnect button, the social-network
 * avatar, a standalone login button or a Facebook button. GetCurrentViewState makes the choice
 * from which profiles are present and whether the OneConnect feature is enabled. UpdateViewState
 * applies that choice on start and again each time SetupSocialButtonEvent arrives on the event
 * bus. A connect click works out the state again at click time, then either opens a
 * TopPanelLoginController overlay or runs the social login command. The click handler and the bus
 * subscription are attached in OnInitialize and released in OnDispose.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using EventBus;
using EventBus.Extensions;
using BRITEVEX.Arena.Login.UI;
using BRITEVEX.Arena.Panels.UI.TopPanelViews;
using System;
using System.Threading.Tasks;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Localization.API;
using BRITEVEX.SocialLogin.API.Command;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Shared.OneConnect.Controller;
using BRITEVEX.Shared.OneConnect.Model;
using BRITEVEX.Shared.OneConnect.Service;
using XLog;
using Evtero.Ext;

namespace BRITEVEX.Arena.Panels.TopPanelParts
{
    public class TopPanelIdentityController : ControllerBase
    {
        /// <summary>
        /// Passed, together with "top_panel", to every SocialLoginParams this controller builds.
        /// </summary>
        private const string ParentName = "AuthenticatedRootController";
        private static readonly Logger Log = LogManager.Default.GetLogger("TopPanelIdentityController");
        private readonly IIdentityView _panel;
        private readonly IOneConnectProfileProvider _oneConnectProfileProvider;
        private readonly ISocialNetworkProfileProvider _profileProvider;
        private readonly IControllerFactory _controllerContext;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IOneConnectService _oneConnectService;
        private readonly ICommandFactory _commandFactory;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        /// <summary>
        /// Token from the SetupSocialButtonEvent subscription, kept so OnDispose can release it.
        /// </summary>
        private IDisposable _subscriber;
        /// <summary>
        /// Set while a Facebook login command is awaited, so further clicks during that time start
        /// no second login.
        /// </summary>
        private bool _isFacebookLoginProcess;

        /// <summary>
        /// The order of the members does not set precedence; GetCurrentViewState decides which one
        /// wins.
        /// </summary>
        private enum IdentityViewState
        {
            UserAvatar,
            Standalone,
            Facebook,
            OneConnect
        }

        public override bool HasFastInitialization => true;

        public TopPanelIdentityController(IIdentityView panel, IOneConnectProfileProvider oneConnectProfileProvider,
            ISocialNetworkProfileProvider profileProvider, IControllerFactory controllerContext,
            IOverlayFactory overlayFactory, IOneConnectService oneConnectService, ICommandFactory commandFactory,
            IEventBusSubscriber eventBusSubscriber)
        {
            _panel = panel;
            _oneConnectProfileProvider = oneConnectProfileProvider;
            _profileProvider = profileProvider;
            _controllerContext = controllerContext;
            _overlayFactory = overlayFactory;
            _oneConnectService = oneConnectService;
            _commandFactory = commandFactory;
            _eventBusSubscriber = eventBusSubscriber;
        }

        protected override void OnInitialize()
        {
            _panel.ConnectClicked += OnConnectClicked;
            // The handler only calls UpdateViewState, so this event redraws the panel whenever
            // profiles or the feature flag change.
            _subscriber = _eventBusSubscriber.SubscribeSimple("BRITEVEX.Arena.Panels.TopPanelParts", "SetupSocialButtonEvent", HandleSetupSocialButtonEvent);
        }

        protected override void OnStart()
        {
            // Draws the first state; later redraws come only from the bus event handler.
            UpdateViewState();
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _panel.ConnectClicked -= OnConnectClicked;
            _subscriber.DisposeIfNotNull();
        }

        private void UpdateViewState()
        {
            // Once stop is requested, the view is left as it is, even if a bus event arrives
            // later.
            if (StopToken.IsCancellationRequested)
                return;

            // All four enum values have a case, so every state draws something.
            switch (GetCurrentViewState())
            {
                case IdentityViewState.UserAvatar:
                    ShowUserAvatar();
                    break;
                case IdentityViewState.OneConnect:
                    ShowOneConnectButton();
                    break;
                case IdentityViewState.Standalone:
                    ShowStandaloneButton();
                    break;
                case IdentityViewState.Facebook:
                    ShowFacebookButton();
                    break;
            }
        }

        private string GetCurrentUserAvatar()
        {
            return _profileProvider.AvatarUrl;
        }

        private void ShowUserAvatar()
        {
            // The URL is read before the stop check. An empty URL is still passed to the view and
            // only produces the warning below.
            string avatarUrl = _profileProvider.AvatarUrl;

            if (StopToken.IsCancellationRequested)
                return;

            if (string.IsNullOrEmpty(avatarUrl))
            {
                Log.Warn("User avatar will not be shown on Top Panel, as it is empty. Photo container is shown instead.");
            }

            // NetworkProfile is dereferenced here; it was non-null when GetCurrentViewState chose
            // UserAvatar.
            _panel.ShowUserAvatar(avatarUrl, _profileProvider.NetworkProfile.Gender);
        }

        private void ShowOneConnectButton()
        {
            _panel.ShowOneConnectButton();
        }

        private void ShowStandaloneButton()
        {
            _panel.ShowStandaloneButton();
        }

        private void ShowFacebookButton()
        {
            _panel.ShowFacebookButton();
        }

        /// <summary>
        /// The state is worked out again here, so a click acts on the profiles as they are now, not
        /// as last drawn; clicks in the OneConnect and UserAvatar states do nothing.
        /// </summary>
        private async void OnConnectClicked()
        {
            switch (GetCurrentViewState())
            {
                case IdentityViewState.Standalone:
                    // Opens the login popup controller and waits for its bool result, which is not
                    // used here.
                    await this.CreateAndAddController<TopPanelLoginController, bool>(_controllerContext, _overlayFactory);
                    break;
                case IdentityViewState.Facebook:
                    await LoginToFacebook();
                    break;
            }
        }

        private async Task LoginToFacebook()
        {
            if (_isFacebookLoginProcess)
                return;

            _isFacebookLoginProcess = true;
            // The flag is cleared only after the command's task completes.
            await _commandFactory.Get<ISocialLoginCommand>().Execute(new SocialLoginParams(ParentName, "top_panel"));
            _isFacebookLoginProcess = false;
        }

        private void HandleSetupSocialButtonEvent()
        {
            UpdateViewState();
        }

        /// <summary>
        /// Order of precedence: OneConnect profile, then social profile, then feature flag. With
        /// both profiles present the result is OneConnect. With neither profile and the feature on,
        /// it is Standalone. With neither profile and the feature off, it is Facebook.
        /// </summary>
        private IdentityViewState GetCurrentViewState()
        {
            if (_oneConnectProfileProvider.NetworkProfile != null)
            {
                return IdentityViewState.OneConnect;
            }

            if (_profileProvider.NetworkProfile != null)
            {
                return IdentityViewState.UserAvatar;
            }

            if (_oneConnectService.IsFeatureEnabled)
            {
                return IdentityViewState.Standalone;
            }

            return IdentityViewState.Facebook; // Default none-anything-enabled state
        }
    }
}
