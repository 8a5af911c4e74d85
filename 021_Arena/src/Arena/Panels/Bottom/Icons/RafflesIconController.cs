/*
 * Drives the raffles icon in the bottom panel. OnInitialize builds a disabled view and listens for
 * feature updates; OnStart refreshes raffle info, waits for the raffles assets, and only then
 * activates the icon and follows the raffles model. Each model change shows or hides a countdown
 * to the nearest draw, ticked each second by a looping timer, and picks the icon variant. Turning
 * off the RafflesLiteEnabled segment stops the controller.
 */
using System;
using System.Linq;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using BRITEVEX.Shared.Raffles.Model;
using BRITEVEX.Shared.Raffles.Service;
using XLog;
using Evtero;
using Evtero.Components;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class RafflesIconController : BottomIconControllerBase
    {
        private readonly UIFactory _uiFactory;
        private readonly FeatureIconEventAggregator _featureIconEventAggregator;
        private readonly IRafflesService _rafflesService;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IFeatureProvider _featureProvider;

        private RafflesIconView _view;
        /// <summary>
        /// Created once in the constructor; ticks every 1000 ms in a loop until stopped.
        /// </summary>
        private readonly GameTimer _iconTimer;
        /// <summary>
        /// Compared with DateTime.UtcNow on each tick, so it is treated as a UTC time.
        /// </summary>
        private DateTime _drawTime;


        public RafflesIconController(UIFactory uiFactory, RenvatraAnalytics analytics,
            FeatureIconEventAggregator featureIconEventAggregator, IRafflesService rafflesService, IRemoteAssetsHandler assetsHandler, IFeatureProvider featureProvider)
            : base(FeatureIcon.Raffles, analytics)
        {
            _uiFactory = uiFactory;
            _featureIconEventAggregator = featureIconEventAggregator;
            _rafflesService = rafflesService;
            _assetsHandler = assetsHandler;
            _featureProvider = featureProvider;
            
            _iconTimer = new GameTimer(1000, GameTimer.TimerMode.EndlessLoop);
            _iconTimer.Elapsed += OnTimerTick;
        }

        protected override void OnInitialize()
        {
            _view = _uiFactory.CreateAndInitialize<RafflesIconView>();
            _view.IconBtn_Disable();

            _featureProvider.FeatureUpdated += OnFeatureUpdated;
        }

        protected override void OnStop()
        {
            // Undoes the model subscription made in ActivateIcon and the tick handler attached in
            // the constructor; the view's Clicked handler and the feature subscription are
            // released in OnDispose instead.
            _rafflesService.OnRafflesModelChanged -= OnModelUpdated;
            if (_iconTimer != null)
            {
                _iconTimer.Elapsed -= OnTimerTick;
                _iconTimer.Stop();
            }
        }

        protected override void OnDispose()
        {
            _featureProvider.FeatureUpdated -= OnFeatureUpdated;
            if (_view != null)
            {
                _view.Clicked -= OnIconClick;
                _view.Dispose();
            }
        }

        /// <summary>
        /// async void: after each await the controller may already be stopped, so IsControllerAlive
        /// is checked before touching the view.
        /// </summary>
        protected override async void OnStart()
        {
            DispatchFeatureAvailable(this, _view);

            await _rafflesService.RefreshRafflesShortInfo();
            if (!IsControllerAlive) return;

            // A false result means the raffles assets did not load, and the feature is reported
            // unavailable.
            bool assetsHandler = await _assetsHandler.RequestAndWait("raffles", StopToken);
            if (!IsControllerAlive) return;

            if (assetsHandler)
            {
                ActivateIcon();
            }
            else
            {
                DispatchFeatureNotAvailable(this);
                Log.Error("Assets are not loaded");
            }
        }

        protected void ActivateIcon()
        {
            _view.ActivateIcon();
            _view.Clicked += OnIconClick;

            _rafflesService.OnRafflesModelChanged += OnModelUpdated;
            // Called once directly so the view shows the current model without waiting for the
            // next change.
            OnModelUpdated(_rafflesService.RafflesModel);
        }

        protected override void DoIconAction()
        {
            _featureIconEventAggregator.FeatureIconClicked.Raise(FeatureIcon.Raffles);
        }

        private void OnFeatureUpdated()
        {
            // Checked on every feature update, not only when this feature changes.
            const GameFeature maintenanceStageIndex = GameFeature.RafflesLiteEnabled;
            if (_featureProvider.IsSegmentIdEnabled(maintenanceStageIndex) == false)
            {
                Log.Info("Feature has been disabled");
                Stop();
                DispatchFeatureNotAvailable(this);
            }
        }

        private void OnTimerTick()
        {
            // Example: draw at 12:00:10 UTC and now 12:00:07 shows 3 s; once now reaches the draw
            // time the difference is zero or negative and the branch below runs.
            var timeRemaining = _drawTime - DateTime.UtcNow;
            _view.UpdateTimer(timeRemaining);

            if (timeRemaining.Ticks <= 0)
            {
                // Ends the countdown and asks the service to reload raffles and wins without
                // awaiting; if the service then raises a model change, OnModelUpdated starts the
                // timer again for the next draw.
                _iconTimer.Stop();
                _view.TimerContainer_HideTimer();

                _rafflesService.RefreshRaffles();
                _rafflesService.RefreshWins();
            }
        }

        private void OnModelUpdated(IRafflesModel model)
        {
            // Reads the service's current model, not the argument; with no nearest raffle the
            // countdown is stopped and hidden.
            if (_rafflesService.RafflesModel.NearestRaffleType != RaffleType.None)
            {
                _drawTime = _rafflesService.RafflesModel.NearestDrawTime;
                _view.TimerContainer_ShowTimer();

                _iconTimer.Start();
            }
            else
            {
                _iconTimer.Stop();
                _view.TimerContainer_HideTimer();
            }

            if (_rafflesService.RafflesModel.GetDrawResults().Any(r => !r.Collected))
            {
                _view.IconType_SeeResult();
            }
            else
            {
                _view.IconType_Default();
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RafflesIconController));
    }
}
