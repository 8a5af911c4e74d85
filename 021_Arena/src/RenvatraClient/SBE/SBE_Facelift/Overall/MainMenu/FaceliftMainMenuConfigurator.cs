/*
 * Sets main-menu visibility and badge counts from the current services for the inbox, VIP box,
 * fullscreen, rate-us and language items. Each call to UpdateMenuItems overwrites these values
 * from scratch, so it can be repeated whenever the underlying state changes.
 */
using BRITEVEX.Arena.Panels.UI.TopPanelViews;
using BRITEVEX.Contracts.Session;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.VipBox;
using SYDENOR.Common.Env;
using DynamicConfig;

namespace BRITEVEX.Arena.Panels.MainMenu
{
    public class FaceliftMainMenuConfigurator : IMainMenuConfigurator
    {
        private readonly GameSession _gameSession;
        private readonly IInboxService _inboxService;
        private readonly IFullScreen _fullscreenService;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IVipBoxService _vipBoxService;
        private readonly IFeatureProvider _featureProvider;
        private readonly ILoginModeProvider _loginModeProvider;

        public FaceliftMainMenuConfigurator(
            GameSession gameSession, 
            IInboxService inboxService, 
            IFullScreen fullscreenService, 
            IDynamicConfig dynamicConfig,
            IVipBoxService vipBoxService,
            IFeatureProvider featureProvider,
            ILoginModeProvider loginModeProvider)
        {
            _gameSession = gameSession;
            _inboxService = inboxService;
            _fullscreenService = fullscreenService;
            _dynamicConfig = dynamicConfig;
            _vipBoxService = vipBoxService;
            _featureProvider = featureProvider;
            _loginModeProvider = loginModeProvider;
        }

        public void UpdateMenuItems(IMainMenuView mainMenuView)
        {
            mainMenuView.InboxMenu.IsVisible = _inboxService.Enabled;
            mainMenuView.VipBoxMenu.IsVisible = _vipBoxService.IsEnabled;
            // Fullscreen needs the service to allow it, and even then it is hidden for PWA
            // clients.
            mainMenuView.FullscreenMenu.IsVisible = _fullscreenService.IsFullScreenEnabled && !_gameSession.IsPwaClient;
            // Visibility is the boolean read from dynamic config under the rate_us settings-menu
            // key.
            mainMenuView.RateUsMenu.IsVisible = _dynamicConfig.Get<bool>("rate_us:settings_menu_option_visible");
            // The language item depends on the LanguageSelector feature id, not on a segment id.
            mainMenuView.LanguageMenu.IsVisible = _featureProvider.IsFeatureIdEnabled(GameFeatureString.LanguageSelector);
            // Badge counts are copied straight from the services' unread counts, with no clamping
            // or visibility check.
            mainMenuView.InboxMenu.BadgeNumber = _inboxService.UnreadMessages;
            mainMenuView.VipBoxMenu.BadgeNumber = _vipBoxService.UnreadMessagesCount;
        }
    }
}
