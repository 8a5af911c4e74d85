/*
 * Runs the stash bottom icon. It creates its view asynchronously when the controller starts.
 * Whether the icon shows follows a segment flag, checked again on every feature update. A click
 * publishes a request on the event bus to open the player profile on its customization page.
 */
using EventBus;
using Evtero.Ext;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.PlayerProfile.API;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class StashIconController : BottomIconControllerBase
    {
        private readonly UIFactory _uiFactory;
        private readonly IEventBusService _eventBus;
        private readonly IFeatureProvider _featureProvider;
        
        private StashIconView _stashIcon;

        public StashIconController(Analytics.RenvatraAnalytics analytics,
            UIFactory uiFactory,
            IEventBusService eventBus,
            IFeatureProvider featureProvider)
            : base(FeatureIcon.Stash, analytics)
        {
            _uiFactory = uiFactory;
            _eventBus = eventBus;
            _featureProvider = featureProvider;
        }

        protected override void OnInitialize()
        {
            // Subscribed at initialize, before the view exists, and removed in OnDispose.
            _featureProvider.FeatureUpdated += OnFeatureUpdated;
        }

        protected override async void OnStart()
        {
            // View creation is awaited, and the controller may be stopped before it completes.
            var stashIcon = await _uiFactory.CreateAndInitializeAsync<StashIconView>();
            _stashIcon = stashIcon;

            // If the controller died during creation, the new view is disposed and never
            // dispatched.
            if (!IsControllerAlive)
            {
                _stashIcon.DisposeIfNotNull();
                return;
            }

            _stashIcon.PlayerProfileStashClicked += OnIconClick;
            // The first availability check runs only once the view exists.
            UpdateFeatureAvailability();
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            if (_stashIcon != null)
            {
                _stashIcon.PlayerProfileStashClicked -= OnIconClick;
            }

            // DisposeIfNotNull covers the case where creation never finished.
            _stashIcon.DisposeIfNotNull();


            _featureProvider.FeatureUpdated -= OnFeatureUpdated;
        }

        protected override void DoIconAction()
        {
            _eventBus.Publish("SM.PlayerProfile"
                , "OpenPlayerProfile"
                , PlayerProfilePageType.Customization);
        }
        
        private void OnFeatureUpdated()
        {
            UpdateFeatureAvailability();
        }

        private void UpdateFeatureAvailability()
        {
            // With the flag on, the stash view is dispatched as available; otherwise
            // unavailability is dispatched. Both happen again on each feature update.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.StashIconLobby))
            {
                DispatchFeatureAvailable(this, _stashIcon);
            }
            else
            {
                DispatchFeatureNotAvailable(this);
            }
        }
    }
}
