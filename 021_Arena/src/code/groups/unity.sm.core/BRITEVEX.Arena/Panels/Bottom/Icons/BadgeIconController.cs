/*
 * Shows the player profile badge icon in the bottom bar and opens the profile home page when it is
 * tapped. The controller subscribes to feature updates at initialization and builds its view
 * asynchronously at start. It then reports the icon as available or not available, depending on
 * the PlayerProfileBadgeIcon segment, at start and on every later feature update. Dispose undoes
 * the subscriptions and frees the view.
 */
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.PlayerProfile.API;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class BadgeIconController : BottomIconControllerBase
    {
        private readonly UIFactory _uiFactory;
        private readonly IEventBusService _eventBus;
        private readonly IFeatureProvider _featureProvider;
        private BadgeIconView _badgeIcon;

        public BadgeIconController(RenvatraAnalytics analytics, UIFactory uiFactory,
            IEventBusService eventBus, IFeatureProvider featureProvider)
            : base(FeatureIcon.Badge, analytics)
        {
            _uiFactory = uiFactory;
            _eventBus = eventBus;
            _featureProvider = featureProvider;
        }

        protected override void OnInitialize()
        {
            _featureProvider.FeatureUpdated += OnFeatureUpdated;
        }

        protected override async void OnStart()
        {
            // The await yields, so the controller can be stopped or disposed before the view
            // arrives.
            _badgeIcon = await _uiFactory.CreateAndInitializeAsync<BadgeIconView>();

            // If the controller died during the await, the new view is freed here, because
            // OnDispose has already run and will not see it.
            if (IsControllerAlive == false)
            {
                _badgeIcon.DisposeIfNotNull();
                return;
            }

            _badgeIcon.PlayerProfileBadgeClicked += OnIconClick;
            UpdateFeatureAvailability();
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // _badgeIcon stays null if dispose comes before the async start finishes.
            if (_badgeIcon != null)
                _badgeIcon.PlayerProfileBadgeClicked -= OnIconClick;
            _badgeIcon.DisposeIfNotNull();
            _featureProvider.FeatureUpdated -= OnFeatureUpdated;
        }

        protected override void DoIconAction()
        {
            // The event bus message goes to the player profile module with the Home page, so
            // tapping the icon always opens the profile on its home page.
            _eventBus.Publish("SM.PlayerProfile", "OpenPlayerProfile", PlayerProfilePageType.Home);
        }

        private void OnFeatureUpdated()
        {
            UpdateFeatureAvailability();
        }

        private void UpdateFeatureAvailability()
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.PlayerProfileBadgeIcon))
            {
                DispatchFeatureAvailable(this, _badgeIcon);
            }
            else
            {
                DispatchFeatureNotAvailable(this);
            }
        }
    }
}
