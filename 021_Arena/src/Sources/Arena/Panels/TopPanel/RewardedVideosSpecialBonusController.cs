/*
 * Offers a rewarded video from the bottom bar when the controller starts. It requests an ad for
 * the game-entry bottom placement, shows a watch button for a configured number of seconds, and
 * waits for either the button's own task or a click. On a click it plays the video under an
 * overlay and a view-context lock, and shows an error popup if playback fails. The controller
 * result completes only after this whole flow finishes, and SetView must be called before start.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Panels.Promotion.Bottom;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.RewardedVideos.API;
using BRITEVEX.RewardedVideos.API.EventBus.CommandProxy;
using BRITEVEX.RewardedVideos.API.Model;
using BRITEVEX.RewardedVideos.API.Model.BonusModels;
using BRITEVEX.TextResources;
using DynamicConfig;
using SYDENOR.Common.Logging;
using XLog;

namespace BRITEVEX.Arena.Panels
{
    public class RewardedVideosSpecialBonusController : UIControllerWithResultBase
    {
        private readonly GenericCommandProxy _commandProxy;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IDynamicAssetsService _dynamicAssetsService;
        private IBonusPromotionView _view;
        /// <summary>
        /// Created here so a click arriving early has a source to complete. ShowButtonOnBottomBar
        /// replaces it just before showing the button, which discards any earlier clicks.
        /// </summary>
        private TaskCompletionSource<Unit> _watchClickTcs = new TaskCompletionSource<Unit>();

        public RewardedVideosSpecialBonusController(IUIFactory uiFactory, IOverlayFactory overlayFactory, GenericCommandProxy commandProxy, IDynamicConfig dynamicConfig, IDynamicAssetsService dynamicAssetsService)
            : base(uiFactory, overlayFactory)
        {
            _commandProxy = commandProxy;
            _dynamicConfig = dynamicConfig;
            _dynamicAssetsService = dynamicAssetsService;
        }

        public void SetView(IBonusPromotionView view)
        {
            _view = view;
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Complete runs only after the button and any video have finished, so awaiting this
        /// controller's result covers the whole flow.
        /// </summary>
        protected override async void OnStart()
        {
            _view.RewardedVideosClicked += OnRewardedVideosClick;
            await ShowButtonOnBottomBar();
            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
            _view.RewardedVideosClicked -= OnRewardedVideosClick;
        }

        protected override void OnDispose()
        {
        }

        private async Task ShowButtonOnBottomBar()
        {
            AdModel adModel = await _commandProxy.Execute<AdModel, AdModelByPlacementParam>(
                "BRITEVEX.RewardedVideos",
                "RewardedVideosGetAdByPlacement", new AdModelByPlacementParam { Placement = AdPlacement.GameEntryPointBottom, ForceUpdate = true}
            );

            // When the ad can't be shown, the method returns without showing a button and the
            // controller completes straight away.
            if (adModel.CanBeShown)
            {
                var videoDescriptionText = await GetVideoDescriptionText(adModel.AssetId);
                // The awaited text fetch can outlast the controller, so a controller that has
                // already stopped shows nothing.
                if (!IsControllerAlive)
                {
                    return;
                }

                _watchClickTcs = new TaskCompletionSource<Unit>();
                // The config value is in seconds and is converted to milliseconds; for example, 30
                // becomes 30000.
                var watchButtonDuration = _dynamicConfig.Get<int>("rewarded_videos:special_bonus_duration_sec") * 1000;
                var watchButtonTask = _view.ShowRewardedVideoWatchButton(watchButtonDuration, videoDescriptionText);

                await Task.WhenAny(watchButtonTask, _watchClickTcs.Task);
                // IsCompleted is true only when the user clicked; a button task that simply ran
                // out leaves it pending, so no video plays.
                if (_watchClickTcs.Task.IsCompleted && IsControllerAlive)
                {
                    await ShowAdVideo(adModel);
                }
            }
        }

        private async Task ShowAdVideo(AdModel adModel)
        {
            // The overlay and the view-context lock are held for the whole video request and any
            // error popup, and both are released when the using blocks exit.
            using (OverlayFactory.Show(ViewContext))
            using (await ViewContext.Lock(StopToken))
            {
                ShowVideoCommandResult result = await _commandProxy.Execute<ShowVideoCommandResult, ShowVideoCommandParam>(
                    "BRITEVEX.RewardedVideos",
                    "RewardedVideosShowVideo", new ShowVideoCommandParam { AdModel = adModel});

                // Check result in case if view has not been closed
                if (IsControllerAlive && !result.IsSuccess)
                {
                    // Show error if failed
                    await this.CreateAndShowPopup(() => UIFactory.CreateAndInitialize<GenericErrorPopup>()
                                                         .PleaseTryAgainLater(),
                        ViewContext.CreateChild(),
                        null);
                }
            }
        }

        private void OnRewardedVideosClick()
        {
            // TrySetResult ignores repeated clicks instead of throwing on a source that is already
            // completed.
            _watchClickTcs.TrySetResult(Unit.Nothing);
        }

        /// <summary>
        /// Uses the asset's title only when the asset id is valid. An empty or whitespace result
        /// falls back to the localized default title; otherwise the title is upper-cased
        /// invariantly, so "bonus spin" becomes "BONUS SPIN".
        /// </summary>
        private async Task<string> GetVideoDescriptionText(string assetId)
        {
            string videoDescriptionText = string.Empty;
            if (AssetIdValidationModel.IsValid(assetId))
            {
                videoDescriptionText = await _dynamicAssetsService.GetTextAsset(assetId, "title");
            }

            return string.IsNullOrWhiteSpace(videoDescriptionText) ? AppResources.RewardedVideos_SpecialBonus_Title : videoDescriptionText.ToUpperInvariant();
        }
    }
}
