/*
 * Connects the main menu items of the top panel to their actions. Initialization subscribes a
 * click handler to each menu item and follows the fullscreen service's mode changes, and disposal
 * removes the same handlers. The first start hides the pay table in the GameService application
 * state and lets the configurator choose which items are active. Clicks open popups through the
 * overlay factory, publish on the event bus, run a remote command, open the inbox or toggle
 * fullscreen.
 */
using Autofac;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Env;
using SYDENOR.Common.GameState;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using SF.Core.Events.Attributes;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Arena.Arena;
using BRITEVEX.Arena.Arena.About;
using BRITEVEX.Arena.Panels.UI.TopPanelViews;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.RateUs;
using BRITEVEX.Shared.VipBox;
using SM.Visual;
using BRITEVEX.Arena.Panels.Top;
using EventBus.Extensions;
using EventBus.Extensions.RemoteApi;
using BRITEVEX.InApp.API.UserMessages;
using UILibrary;

namespace BRITEVEX.Arena.Panels.MainMenu
{
    public class TopPanelMenuController : ControllerBase
    {
        private readonly IMainMenuView _panel;
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IInboxService _inboxService;
        private readonly CommandFactory _commandFactory;
        private readonly IFullScreen _fullscreenService;
        private readonly IMainMenuConfigurator _mainMenuConfigurator;
        private readonly EventBus.IEventBusPublisher _eventBusPublisher;
        private readonly GenericCommandProxy _commandProxy;

        /// <summary>
        /// Guards OnStart so that the pay table check and the menu configuration run only on the
        /// first start, not again when the controller is restarted.
        /// </summary>
        private bool _menuItemsReady;

        public TopPanelMenuController(IMainMenuView panel,
            IControllerFactory controllerFactory,
            IOverlayFactory overlayFactory,
            IInboxService inboxService,
            CommandFactory commandFactory,
            IFullScreen fullscreenService,
            IMainMenuConfigurator mainMenuConfigurator,
            EventBus.IEventBusPublisher eventBusPublisher,
            GenericCommandProxy commandProxy)
        {
            _panel = panel;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _inboxService = inboxService;
            _commandFactory = commandFactory;
            _fullscreenService = fullscreenService;
            _mainMenuConfigurator = mainMenuConfigurator;
            _eventBusPublisher = eventBusPublisher;
            _commandProxy = commandProxy;
        }

        public override bool HasFastInitialization => true;

        /// <summary>
        /// Stored by type in the base class PropertyHolder; it is read on the first start to decide
        /// whether the pay table item is hidden.
        /// </summary>
        public ApplicationState PanelApplicationState
        {
            get { return PropertyHolder.Get<ApplicationState>(); }
            set { PropertyHolder.Set(value); }
        }

        protected override void OnInitialize()
        {
            SubscribeMenuItems();
            _fullscreenService.ModeChanged += HandleFullScreenState;
            // Applies the current mode right away, since ModeChanged only reports later changes.
            HandleFullScreenState(_fullscreenService.IsFullScreenMode);
        }

        protected override void OnStart()
        {
            if (!_menuItemsReady)
            {
                _menuItemsReady = true;
                // Runs before the configurator updates the items.
                HandlePayTableButton();

                // Configure list of active menu items
                _mainMenuConfigurator.UpdateMenuItems(_panel);
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Mirrors OnInitialize, so the same handlers come off here.
            UnsubscribeMenuItems();
            _fullscreenService.ModeChanged -= HandleFullScreenState;
        }

        private void HandlePayTableButton()
        {
            if (PanelApplicationState == ApplicationState.GameService)
                _panel.HidePayTableMenu();
        }

        private void SubscribeMenuItems()
        {
            _panel.InboxMenu.Clicked += OnInboxClicked;
            _panel.FullscreenMenu.Clicked += OnFullscreenClicked;
            _panel.RateUsMenu.Clicked += OnRateUsClicked;
            _panel.SettingsMenu.Clicked += OnSettingsClicked;
            _panel.VipBoxMenu.Clicked += OnVipBoxClicked;
            _panel.AboutMenu.Clicked += OnAboutClicked;
            _panel.PayTableMenu.Clicked += OnPayTableClicked;
            _panel.LanguageMenu.Clicked += OnLanguageClicked;
        }

        /// <summary>
        /// Lists the same eight items as SubscribeMenuItems, so a handler added there needs a
        /// matching removal here.
        /// </summary>
        private void UnsubscribeMenuItems()
        {
            _panel.InboxMenu.Clicked -= OnInboxClicked;
            _panel.FullscreenMenu.Clicked -= OnFullscreenClicked;
            _panel.RateUsMenu.Clicked -= OnRateUsClicked;
            _panel.SettingsMenu.Clicked -= OnSettingsClicked;
            _panel.VipBoxMenu.Clicked -= OnVipBoxClicked;
            _panel.AboutMenu.Clicked -= OnAboutClicked;
            _panel.PayTableMenu.Clicked -= OnPayTableClicked;
            _panel.LanguageMenu.Clicked -= OnLanguageClicked;
        }

        private void OnPayTableClicked()
        {
            // Opens the pay table by publishing a message on the event bus rather than by creating
            // a controller here.
            _eventBusPublisher.PublishSimple("SM.Arena:TopPanel", "OpenPayTable");
        }

        /// <summary>
        /// The popup handlers are async void because click events cannot await; each one creates
        /// its popup controller through the controller factory and the overlay factory.
        /// </summary>
        private async void OnAboutClicked()
        {
            await this.CreateAndAddController<AboutPopupController, Evtero.Unit>(_controllerFactory, _overlayFactory);
        }

        private async void OnSettingsClicked()
        {
            await this.CreateAndAddController<SettingsPopupController, Evtero.Unit>(_controllerFactory, _overlayFactory);
        }

        private async void OnRateUsClicked()
        {
            // The callback sets ForceOpen to true on the new controller.
            await this.CreateAndAddController<RateUsController, bool>(_controllerFactory, _overlayFactory,
                (c) => c.ForceOpen = true);
        }

        private void OnInboxClicked()
        {
            _inboxService.Open();
        }

        private async void OnVipBoxClicked()
        {
            await this.CreateAndAddController<VipBoxController, Evtero.Unit>(_controllerFactory, _overlayFactory);
        }

        /// <summary>
        /// Switches based on the service's current mode; the menu title and type are set in
        /// HandleFullScreenState, not here.
        /// </summary>
        private void OnFullscreenClicked()
        {
            if (_fullscreenService.IsFullScreenMode)
            {
                _fullscreenService.ExitFullScreenMode();
            }
            else
            {
                _fullscreenService.EnterFullSreenMode();
            }
        }

        private async void OnLanguageClicked()
        {
            // Runs a named command in another module and passes the top panel menu as the
            // analytics source.
            await _commandProxy.Execute("SM.MultiLanguage","ShowLanguageSelector",ActionSource.TopPanelMenu.ToAnalyticsName());
        }

        /// <summary>
        /// In fullscreen the item shows the minimize text with type Fullscreen; otherwise it shows
        /// the fullscreen text with type MenuItem.
        /// </summary>
        private void HandleFullScreenState(bool isFullscreen)
        {
            _panel.FullscreenMenu.Title = isFullscreen ? _panel.MinimizeScreenMenuTxt : _panel.FullscreenMenuTxt;
            _panel.FullscreenMenu.Type = isFullscreen ? MenuItemType.Fullscreen : MenuItemType.MenuItem;
        }
    }
}
