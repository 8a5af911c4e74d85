/*
 * Shows the SlotoTales icon in the bottom bar. At start it fetches the board summary from the
 * service and reports the icon as not available when the summary equals BoardShortInfoModel.Empty
 * or its time has already expired. Otherwise it runs the base start and requests the "sloto_tales"
 * remote assets. It activates the icon only if every asset request is handled, and reports it as
 * not available if not. The click handler is attached only on activation and detached on dispose.
 * The remaining time comes from the service's expiration time.
 */
using System;
using SYDENOR.Common.GameState;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.Arena.V3.Controllers.Common.Card;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.BoardGame.API;
using BRITEVEX.BoardGame.API.Model;
using BRITEVEX.Bonuses;
using BRITEVEX.Bonuses.Utils;
using BRITEVEX.CommonViews.Views;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.Machines;
using SM.RemoteResources;
using SM.RemoteResources.Data;
using SM.RemoteResources.Downloads;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using SM.SlotoTales.API.Service;
using XLog;
using UiSettings = BRITEVEX.Arena.UiConfigurations.Settings;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class SlotoTalesIconController : ExpirableFeatureIconControllerBase<SlotoTalesIconView>
    {
        private const FeatureIcon SlotoTalesIcon = FeatureIcon.SlotoTales;
        private readonly FeatureIconEventAggregator _featureIconEventAggregator;
        private readonly ISlotoTalesService _slotoTalesService;
        private readonly IRemoteAssetsHandler _assetsHandler;


        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SlotoTalesIconController));


        public SlotoTalesIconController(
            UIFactory uiFactory,
            RenvatraAnalytics analytics,
            FeatureIconEventAggregator featureIconEventAggregator,
            ISlotoTalesService slotoTalesService,
            IRemoteAssetsHandler assetsHandler
        )
            : base(uiFactory, SlotoTalesIcon, analytics, true)
        {
            _featureIconEventAggregator = featureIconEventAggregator;
            _slotoTalesService = slotoTalesService;
            _assetsHandler = assetsHandler;
        }


        protected override async void OnStart()
        {
            var boardModel = await _slotoTalesService.GetBoardShortInfoModel();

            // The await can outlast the controller, so nothing is dispatched or started for a
            // controller that is no longer alive.
            if (!IsControllerAlive)
                return;

            if (boardModel == BoardShortInfoModel.Empty)
            {
                DispatchFeatureNotAvailable(this);
                Log.Debug(LogCategory.Feature, "SlotoTales short info is Empty!");
                return;
            }
            
            if (boardModel.IsTimeAlreadyExpired)
            {
                DispatchFeatureNotAvailable(this);
                return;
            }

            // The base start is reached only after both checks pass, so an empty or expired board
            // never starts the base.
            base.OnStart();
            StartResourcesLoad();
        }

        private async void StartResourcesLoad()
        {
            // The base StopToken is passed with the request, so stopping the controller can cut
            // the wait short. The alive check after it covers the case where the wait ends anyway.
            var allHandled = await _assetsHandler.RequestAndWait("sloto_tales", StopToken);

            if (!IsControllerAlive)
                return;

            if (allHandled)
            {
                ActivateIcon();
            }
            else
            {
                DispatchFeatureNotAvailable(this);
                Log.Debug(LogCategory.Feature, "SlotoTales art not loaded!");
            }
        }

        protected override void OnDispose()
        {
            // The click handler exists only if ActivateIcon ran, so the View is checked before
            // detaching.
            if (View != null)
                View.Clicked -= OnIconClick;
            base.OnDispose();
        }

        protected override void ActivateIcon()
        {
            base.ActivateIcon();

            // Clicks are wired here and not at start, so taps before the assets load do nothing.
            View.Clicked += OnIconClick;

            Log.Debug(LogCategory.Feature, "SlotoTales icon activated");
        }

        protected override TimeSpan TimeLeft()
        {
            return _slotoTalesService.ExpirationTime - DateTime.UtcNow;
        }

        protected override void DoIconAction()
        {
            _featureIconEventAggregator.FeatureIconClicked.Raise(SlotoTalesIcon);
        }
    }
}
