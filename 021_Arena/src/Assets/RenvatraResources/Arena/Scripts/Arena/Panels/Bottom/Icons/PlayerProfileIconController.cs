/*
 * Shows the player profile button in the bottom panel only while the profile page feature is
 * enabled for the player's segment. Feature updates are subscribed in OnInitialize, the view is
 * created asynchronously in OnStart, and each feature change re-dispatches availability through
 * UpdateFeatureAvailability. A click publishes an event bus request to open the profile on its
 * stats page.
 */
using BRITEVEX.Arena.UiConfigurations.Settings;
using SM.Segmentation.API;
using System;
using SYDENOR.Common.View;
using EventBus;
using Evtero.Ext;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.PlayerProfile.API;

namespace BRITEVEX.Arena.Panels.Bottom.Icons 
{
    public class PlayerProfileIconController : BottomIconControllerBase
    {
        private readonly UIFactory _uiFactory;
        private readonly IEventBusService _eventBus;
        private readonly IFeatureProvider _featureProvider;
        private PlayerProfileIconView _playerProfileIcon;

        public PlayerProfileIconController(RenvatraAnalytics analytics, UIFactory uiFactory,
            IEventBusService eventBus, IFeatureProvider featureProvider)
            : base(FeatureIcon.PlayerProfile, analytics)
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
            // The controller can be stopped or disposed while this await is pending.
            // IsControllerAlive is checked afterwards so that a view created too late is disposed
            // here instead of being wired up.
            _playerProfileIcon = await _uiFactory.CreateAndInitializeAsync<PlayerProfileIconView>();
            if (!IsControllerAlive)
            {
                _playerProfileIcon.DisposeIfNotNull();
                return;
            }

            _playerProfileIcon.PlayerProfileClicked += OnIconClick;
            // Dispatches the first availability state now that the view exists. Later changes
            // arrive through OnFeatureUpdated.
            UpdateFeatureAvailability();
        }

        private void OnFeatureUpdated()
        {
            UpdateFeatureAvailability();
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // The view is still null if disposal happens before the await in OnStart completes, so
            // the unsubscribe is guarded.
            if (_playerProfileIcon != null)
            {
                _playerProfileIcon.PlayerProfileClicked -= OnIconClick;
            }
            _playerProfileIcon.DisposeIfNotNull();
            _featureProvider.FeatureUpdated -= OnFeatureUpdated;
        }

        private void UpdateFeatureAvailability()
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.PlayerProfilePage))
            {
                DispatchFeatureAvailable(this, _playerProfileIcon);
            }
            else
            {
                DispatchFeatureNotAvailable(this);
            }
        }

        protected override void DoIconAction()
        {
            _eventBus.Publish("SM.PlayerProfile", "OpenPlayerProfile", PlayerProfilePageType.MyStats);
        }
    }
}
