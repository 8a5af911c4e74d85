/*
 * Controls the Adventures bottom-panel icon. The icon appears only when lobby info is available
 * and the feature reports itself unlocked over the event bus. OnStart uses the cached info,
 * fetches fresh info if the cache holds Empty, and signals the feature is not available if it is
 * still Empty. Otherwise OnStart subscribes to the unlock value and then requests it. A true
 * unlock value activates the icon and adds a new-badge child controller. Clicks go through the
 * base click handling to DoIconAction, which publishes an event to open the adventure map.
 */
using System;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.Adventures.Model.ShortInfo;
using BRITEVEX.Adventures.Service;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using XLog;


namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class AdventuresIconController : ExpirableFeatureIconControllerBase<AdventuresIconView>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AdventuresIconController));

        private readonly IAdventuresService _adventureService;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IGamerSettings _gamerSettings;
        private readonly IControllerFactory _controllerFactory;
        private readonly IEventBusService _eventBus;

        /// <summary>
        /// Kept so it can be disposed after the first true unlock value, or on dispose if no true
        /// value arrives.
        /// </summary>
        private IDisposable _unlockValueSubscription;
        
        /// <summary>
        /// Reads the cache on every access, so the button name and the time left always reflect the
        /// currently cached active mission.
        /// </summary>
        private MissionShortInfoModel ActiveMissionShortInfo => _adventureService.GetAdventureLobbyCachedInfo().GetActiveMission();

        public AdventuresIconController
            (
            UIFactory uiFactory,
            IAdventuresService adventureService,
            RenvatraAnalytics analytics,
            IRemoteAssetsHandler assetsHandler,
            IGamerSettings gamerSettings,
            IControllerFactory controllerFactory,
            IEventBusService eventBus)
            : base(uiFactory, FeatureIcon.Adventures, analytics)
        {
            _adventureService = adventureService;
            _assetsHandler = assetsHandler;
            _gamerSettings = gamerSettings;
            _controllerFactory = controllerFactory;
            _eventBus = eventBus;
        }

        protected override void DoIconAction()
        {
            _eventBus.PublishSimple("BRITEVEX.Adventures", "OpenAdventureMap");
        }

        /// <summary>
        /// The fetch may finish after the controller has been disposed. The IsControllerAlive check
        /// after the await stops any further work on a dead controller.
        /// </summary>
        protected override async void OnStart()
        {
            var adventureInfo = _adventureService.GetAdventureLobbyCachedInfo();

            // Only the Empty sentinel triggers a server fetch; any other cached value is used as
            // is.
            if (adventureInfo == MissionsShortInfoModel.Empty)
            {
                adventureInfo = await _adventureService.UpdateAdventureLobbyInfo();
            }

            if (!IsControllerAlive)
            {
                return;
            }

            if (adventureInfo == MissionsShortInfoModel.Empty)
            {
                DispatchFeatureNotAvailable(this);
                Log.Debug(LogCategory.Feature, "SQ short info is Empty!");
                return;
            }

            // The base start runs only once lobby info exists. When the info is Empty, the method
            // returns before reaching this line.
            base.OnStart();

            // The subscription is made before the request below is published, so a handler already
            // exists when the reply comes.
            _unlockValueSubscription = _eventBus.Subscribe<bool>("BRITEVEX.Adventures",
                "FeatureUnlockValue",
                OnUnlockValueReceived);
            
            // Features can have different load time. If unlock value is available, unlock method creates infinite
            // request loop. Use FTUE base to set value to unlock status container, and send it upon request.
            _eventBus.PublishSimple("BRITEVEX.Adventures",
                "RequestFeatureUnlockValue");
        }

        /// <summary>
        /// A false value only logs. The subscription stays open, so a later true value can still
        /// unlock the icon.
        /// </summary>
        private void OnUnlockValueReceived(bool unlocked)
        {
            if (unlocked)
            {
                // The subscription is disposed first, so that any further true values cannot
                // activate the icon or add a badge a second time.
                _unlockValueSubscription?.Dispose();

                if (IsControllerAlive)
                {
                    ActivateIcon();
                    InitNewBadge();
                }
                else
                    Log.Debug(LogCategory.Feature, $"Controller is dead already.");
            }
            else
            {
                Log.Debug(LogCategory.Feature, "SQ isn't unlocked yet.");
            }
        }

        private void InitNewBadge()
        {
            // The badge end time comes from gamer settings. This controller's view is passed in as
            // the view that shows the badge.
            var parameter =
                new NewBadgeIconController.Parameters(){EndTime = _gamerSettings.SlotoQuestNewBadgeEndTime,
                    NewBadgeView = View, Feature = GameFeature.SlotoQuest};

            var controller = _controllerFactory.CreateEx<NewBadgeIconController>(parameter).Build();
                
            AddController(controller);
        }

        protected override void ActivateIcon()
        {
            base.ActivateIcon();
            View.AdventuresIconClicked += OnIconClick;
            View.SetButtonState(ActiveMissionShortInfo.Name);
            Log.Debug(LogCategory.Feature, "SQ icon activated");
        }

        /// <summary>
        /// Negative once the finish time has passed. For example, a finish time of 10:00 UTC with
        /// the current time at 09:45 gives 15 minutes.
        /// </summary>
        protected override TimeSpan TimeLeft()
        {
            return ActiveMissionShortInfo.FinishTime - DateTime.UtcNow;
        }

        protected override void OnDispose()
        {
            _unlockValueSubscription?.Dispose();
            
            // The View check guards the unsubscribe in case no view exists at dispose time.
            if (View != null)
            {
                View.AdventuresIconClicked -= OnIconClick;
            }

            base.OnDispose();
        }
    }
}
