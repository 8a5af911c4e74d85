/*
 * Drives the bottom-bar icon for the hidden object feature. It builds a disabled view on
 * initialize. On start it waits for the "hidden_object" remote assets, checks the segment flag,
 * then reads the time left from the hidden object service. Only when all three succeed is the icon
 * reported available, activated and wired for clicks; any failure reports it unavailable. A
 * countdown GameTimer, started by SetupTimer, repaints the remaining time on each tick from a
 * stored UTC end time and disables the feature when that time runs out. FeatureUpdated is watched
 * from start to stop, so a later segment change removes the icon.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Core.Controllers;
using Core.Controllers.Infra;
using JetBrains.Annotations;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Utils;
using SYDENOR.Common.Spinners;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using SYDENOR.Common;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.UiConfigurations.Settings;
using SM.HiddenObject.Service;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using UnityEngine.Scripting;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class HiddenObjectIconController : BottomIconControllerBase
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("HiddenObjectIconController");

        [NotNull] private readonly UIFactory _uiFactory;
        private readonly FeatureIconEventAggregator _featureIconEventAggregator;
        private readonly IFeatureProvider _featureProvider;
        private readonly IHiddenObjectService _hiddenObjectService;
        private readonly IRemoteAssetsHandler _assetsHandler;

        private HiddenObjectIconView _view;
        private GameTimer _featureAvailabilityTimer;
        /// <summary>
        /// UTC instant when the feature ends, set in SetupTimer; each timer tick subtracts the
        /// current UTC time from it, so the shown time follows the clock rather than a count of
        /// ticks.
        /// </summary>
        private DateTime _featureEndDateTime;

        public HiddenObjectIconController
        (
            [NotNull] UIFactory uiFactory,
            RenvatraAnalytics analytics,
            FeatureIconEventAggregator featureIconEventAggregator,
            IFeatureProvider featureProvider,
            IHiddenObjectService hiddenObjectService,
            IRemoteAssetsHandler assetsHandler
        )
            : base(FeatureIcon.HiddenObject, analytics)
        {
            _uiFactory = uiFactory;
            _featureIconEventAggregator = featureIconEventAggregator;
            _featureProvider = featureProvider;
            _hiddenObjectService = hiddenObjectService;
            _assetsHandler = assetsHandler;
        }

        protected override void OnInitialize()
        {
            _view = _uiFactory.CreateAndInitialize<HiddenObjectIconView>();
            _view.IconBtn_Disable();
            // Created stopped so that no tick runs before SetupTimer knows a positive time left
            // and calls Start.
            _featureAvailabilityTimer = new GameTimer(1000, GameTimer.TimerMode.CountDown);
            _featureAvailabilityTimer.Stop();
            _featureAvailabilityTimer.Elapsed += HandleFeatureTimeLeft;
        }

        protected override void OnStop()
        {
            _view.Clicked -= OnIconClick;
            _featureProvider.FeatureUpdated -= HandleFeatureAvailabilityState;
        }

        [Preserve]
        protected override void OnDispose()
        {
            _view.Dispose();
            _featureAvailabilityTimer.Stop();
            _featureAvailabilityTimer.Elapsed -= HandleFeatureTimeLeft;
        }

        protected override async void OnStart()
        {
            // Subscribed before the first await so a segment change during asset loading is still
            // seen; OnStop removes this handler.
            _featureProvider.FeatureUpdated += HandleFeatureAvailabilityState;
            var assetsLoaded = await _assetsHandler.RequestAndWait("hidden_object", StopToken);
            // The await can outlast the controller; returning here keeps a controller that is no
            // longer alive from dispatching state or touching the view.
            if (!IsControllerAlive)
            {
                return;
            }

            if (!assetsLoaded)
            {
                Log.Info("Assets are unavailable. Tag: hidden_object");
                DispatchFeatureNotAvailable(this);
                return;
            }

            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.HiddenObject))
            {
                DispatchFeatureNotAvailable(this);
                return;
            }

            // False either when the time left is zero or negative, in which case the feature is
            // also disabled, or when the controller stopped being alive during the service call.
            var timerLaunched = await SetupTimer();
            if (!IsControllerAlive)
            {
                return;
            }

            if (timerLaunched)
            {
                DispatchFeatureAvailable(this, _view);
            }
            else
            {
                DispatchFeatureNotAvailable(this);
                return;
            }

            // Reached only on the success path, so the view keeps the disabled state set in
            // OnInitialize whenever the feature is unavailable.
            _view.ActivateIcon();
            _view.Clicked += OnIconClick;
        }

        protected override void DoIconAction()
        {
            _featureIconEventAggregator.FeatureIconClicked.Raise(FeatureIcon.HiddenObject);
        }

        private void HandleFeatureAvailabilityState()
        {
            // Only a switch to disabled matters here; an update that leaves the segment enabled
            // changes nothing.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.HiddenObject))
            {
                return;
            }

            Log.Info("Feature has been disabled");
            // Stop is called only on a started controller, but the not-available dispatch follows
            // in either case.
            if (State == ControllerState.Started)
            {
                Stop();
            }

            DispatchFeatureNotAvailable(this);
        }

        private void DisableFeature()
        {
            _featureProvider.DisableFeature(GameFeature.HiddenObject);
        }

        private async Task<bool> SetupTimer()
        {
            var featureModel = await _hiddenObjectService.GetFeatureModel();
            if (!IsControllerAlive)
            {
                return false;
            }
            
            // Example: a TimeLeft of 90 seconds shows 90 s, sets the end time to now plus 90 s and
            // starts the timer; a TimeLeft of 0 or less skips all of this and disables the
            // feature.
            if (featureModel.TimeLeft.TotalSeconds > 0)
            {
                _view.SetTimer(featureModel.TimeLeft);
                _featureEndDateTime = DateTime.UtcNow + featureModel.TimeLeft;
                _featureAvailabilityTimer.Start();
                return true;
            }

            DisableFeature();
            return false;
        }

        private void HandleFeatureTimeLeft()
        {
            // Holds the time still remaining (end time minus now), e.g. 20 s when the end is 20 s
            // away, which is shown before the tick returns.
            var timePassed = _featureEndDateTime - DateTime.UtcNow;
            if (timePassed.Ticks > 0)
            {
                _view.SetTimer(timePassed);
                return;
            }

            // At or past the end the display is pinned to zero rather than a negative span, the
            // timer is stopped so it fires no more, and the feature is disabled through the
            // provider.
            _view.SetTimer(TimeSpan.Zero);
            _featureAvailabilityTimer.Stop();
            DisableFeature();
        }
    }
}
