/*
 * Shows the daily challenges icon in the lobby bottom bar. It reports the icon as available at
 * start only if the base class produced a View. It then waits for the challenge resource monitor,
 * and only after ResourcesReady does it activate the icon, run the intro tutorial, show the
 * uncompleted count, follow challenge updates and attach a "new" badge child controller. The
 * remaining time is the challenge storage expiration minus the current UTC time. When the base
 * timer expires, the view hides its indication. Stop removes the challenge and monitor handlers,
 * and dispose removes the click handler, each before calling the base.
 */
using System;
using BRITEVEX.Contracts.Settings;
using XLog;
using SYDENOR.Common.Logging;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.Tutorial.Api.Command;
using Evtero.Events;
using Evtero.Ext;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using SM.Challenges.Controller;
using SM.Challenges.Manager;
using UiSettings = BRITEVEX.Arena.UiConfigurations.Settings;
using Evtero.Scene.V3;
using SM.Challenges.Model;
using SYDENOR.Common.Controllers.Infra;
using SM.Segmentation.API;
using Autofac;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class ChallengesLobbyIconController : ExpirableFeatureIconControllerBase<DailyChallengesIconView>
    {
        #region Fields
        
        private readonly FeatureIconEventAggregator _featureIconEventAggregator;
        private readonly ChallengesResourceMonitor _challengesResourceMonitor;
        private readonly ICommandFactory _commandFactory;
        private readonly IChallengesManager _challengesManager;
        private readonly IGamerSettings _gamerSettings;
        private readonly IControllerFactory _controllerFactory;

        private static readonly Logger Log = LogManager.Default
                                                   .GetLogger(nameof(ChallengesLobbyIconController));

        #endregion


        #region Constructors

        public ChallengesLobbyIconController(
            UIFactory uiFactory, 
            RenvatraAnalytics analytics, 
            FeatureIconEventAggregator featureIconEventAggregator,
            ICommandFactory commandFactory,
            ChallengesResourceMonitor challengesResourceMonitor,
            IChallengesManager challengesManager,
            IGamerSettings gamerSettings,
            IControllerFactory controllerFactory
            ) : base(uiFactory, FeatureIcon.Challenges, analytics, false)
        {
            _featureIconEventAggregator = featureIconEventAggregator;
            _commandFactory = commandFactory;
            _challengesResourceMonitor = challengesResourceMonitor;
            _challengesManager = challengesManager;
            _gamerSettings = gamerSettings;
            _controllerFactory = controllerFactory;
        }
        # endregion
        

        #region Methods

        protected override void OnInitialize()
        {
            try
            {
                // The base runs first and SubscribeOnClick comes after it, because the click
                // handler is attached only if View is non-null at that point.
                base.OnInitialize();
                SubscribeOnClick();
            }
            catch (Exception e)
            {
                // Any exception from the base initialization or the subscription is logged and
                // swallowed, so the controller carries on and OnStart later decides availability
                // from View.
                Log.Error("Failed to create Challenges icon", e);
            }
        }

        protected override void OnStart()
        {
            if (View != null)
            {
                // The monitor starts before availability is dispatched, so the ResourcesReady
                // handler is attached before any listener reacts to the icon.
                StartResourceMonitor();
                DispatchFeatureAvailable(this, View);
            }
            else
                DispatchFeatureNotAvailable(this);
        }

        protected override void OnStop()
        {
            UnsubscribeFromChallengesUpdate();
            StopResourceMonitor();
            base.OnStop();
        }

        protected override void OnDispose()
        {
            UnsubscribeFromClick();
            base.OnDispose();
        }

        /// <summary>
        /// Example: expiration 12:00 UTC and now 11:30 UTC gives 30 minutes. After expiry the value
        /// is negative.
        /// </summary>
        protected override TimeSpan TimeLeft()
        {
            return GetExpirationTime - DateTime.UtcNow;
        }

        protected override void DoIconAction()
        {
            _featureIconEventAggregator.FeatureIconClicked.Raise(FeatureIcon.Challenges);
        }

        /// <summary>
        /// Called by the base class when the countdown runs out, and it only changes the view's
        /// indication.
        /// </summary>
        protected override void ActionOnTimerExpired()
        {
            HideIndicationWhenDashFinished();
        }

        private void HandleIconClicked()
        {
            OnIconClick();
        }


        private void OnResourcesReady()
        {
            // The handler is detached first, so the setup below runs once per monitor start even
            // if the monitor raises ResourcesReady again.
            StopResourceMonitor();
            
            // View can be null if initialization failed, and then none of the icon setup is done.
            if (View != null)
            {
                ActivateIcon();
                StartIconTutorial();
                UpdateUncompletedDashesCount();
                SubscribeOnChallengesUpdates();
                InitNewBadge();
            }
        }

        private void InitNewBadge()
        {
            // The badge end time comes from the gamer settings, and the badge is drawn on this
            // icon's View and gated by the ChallengesBadgeEvent feature.
            var parameter = new NewBadgeIconController.Parameters
            {
                EndTime = _gamerSettings.ChallengesNewBadgeEndTime,
                NewBadgeView = View,
                Feature = GameFeature.ChallengesBadgeEvent
            };

            var newBadgeController = _controllerFactory.CreateEx<NewBadgeIconController>(parameter).Build();
            // The new controller is registered as a child through AddController.
            AddController(newBadgeController);
        }

        private void StartIconTutorial()
        {
            // The tutorial with the id "ChallengesIntroLobby" receives this controller and the
            // view as its arguments.
            _commandFactory.Get<IShowTutorialCommand>().Execute("ChallengesIntroLobby", this, View);
        }

        private void SubscribeOnClick()
        {
            if (View != null)
            {
                View.Clicked += HandleIconClicked;
            }
        }

        private void UnsubscribeFromClick()
        {
            if (View != null)
            {
                View.Clicked -= HandleIconClicked;
            }
        }

        private void StartResourceMonitor()
        {
            // The handler is attached before Start, so a ResourcesReady raised during Start itself
            // is not missed.
            _challengesResourceMonitor.ResourcesReady += OnResourcesReady;
            _challengesResourceMonitor.Start();
        }

        private void StopResourceMonitor()
        {
            // This only detaches the handler and does not call anything on the monitor itself.
            _challengesResourceMonitor.ResourcesReady -= OnResourcesReady;
        }

        /// <summary>
        /// The value is read from the manager's storage on every access, so each TimeLeft call
        /// reflects a storage that has since been replaced.
        /// </summary>
        private DateTime GetExpirationTime => _challengesManager.ChallengesStorage.Expiration;

        private void SubscribeOnChallengesUpdates()
        {
            _challengesManager.ChallengesUpdated += OnChallengesUpdated;
            _challengesManager.ChallengesProgressUpdated += OnChallengesProgressUpdated;
        }

        private void UnsubscribeFromChallengesUpdate()
        {
            _challengesManager.ChallengesProgressUpdated -= OnChallengesProgressUpdated;
            _challengesManager.ChallengesUpdated -= OnChallengesUpdated;
        }

        private void OnChallengesUpdated(ChallengesStorage challengesStorage)
        {
            UpdateUncompletedDashesCount();
            // A full challenges update also reactivates the icon, while a progress update only
            // refreshes the count.
            ActivateIcon();
        }

        private void OnChallengesProgressUpdated(ChallengeProgressModel challengeProgressModel)
        {
            UpdateUncompletedDashesCount();
        }

        private void UpdateUncompletedDashesCount()
        {
            // Once time has run out, the count is no longer pushed to the view, so it keeps its
            // last value.
            if (TimeLeft().Ticks > 0)
            {
                var uncompletedDashes = _challengesManager.ChallengesStorage.UncompletedCount;
                View.SetUncompletedChallenges(uncompletedDashes);
            }
        }

        private void HideIndicationWhenDashFinished()
        {
            View.HideIndicationWhenDashFinished();
        }
        #endregion
    }
}
