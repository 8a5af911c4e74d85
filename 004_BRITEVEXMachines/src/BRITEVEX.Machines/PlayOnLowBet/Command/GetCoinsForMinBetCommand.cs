/*
 * Grants free coins when the balance is below the minimum total bet. If the feature is enabled and
 * coins are short, it shows an overlay while it requests coins from the play-on-low-bet service
 * and waits for the popup assets. It then credits the balance, shows a reward popup and starts a
 * coin fly animation from the popup. The returned task is true only when the whole sequence
 * completes without cancellation.
 */
using System.Threading.Tasks;
using EventBus;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.PlayOnLowBet.Service;
using BRITEVEX.Machines.PlayOnLowBet.View;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using XLog;

namespace BRITEVEX.Machines.PlayOnLowBet.Command
{
    public class GetCoinsForMinBetCommand
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(GetCoinsForMinBetCommand));
        
        private readonly IPlayOnLowBetService _playOnLowBetService;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IOverlayFactory _overlayFactory;
        private readonly UIFactory _uiFactory;
        private readonly IBalanceProvider _balanceProvider;
        private readonly IFeatureProvider _featureProvider;
        private readonly IBalanceUpdater _balanceUpdater;
        private readonly IEventBusPublisher _eventBusPublisher;

        public GetCoinsForMinBetCommand(
            IPlayOnLowBetService playOnLowBetService, 
            IRemoteAssetsHandler assetsHandler, 
            IOverlayFactory overlayFactory, 
            UIFactory uiFactory,
            IBalanceProvider balanceProvider,
            IFeatureProvider featureProvider, 
            IBalanceUpdater balanceUpdater,
            IEventBusPublisher eventBusPublisher)
        {
            _playOnLowBetService = playOnLowBetService;
            _assetsHandler = assetsHandler;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
            _balanceProvider = balanceProvider;
            _featureProvider = featureProvider;
            _balanceUpdater = balanceUpdater;
            _eventBusPublisher = eventBusPublisher;
        }

        public Task<bool> Execute(ControllerBase parentController, double minTotalBet)
        {
            // For example, a balance of 400 against a minimum bet of 500, with the feature
            // enabled, goes on to the popup; a balance of 500 or more, or a disabled feature,
            // returns false at once.
            if (HasEnoughForLowestBet(minTotalBet) || !_featureProvider.IsSegmentIdEnabled(GameFeature.GET_COINS_IF_MIN_BET_IS_MISSED))
            {
                return Task.FromResult(false);
            }
            
            return ShowRewardPopup(parentController);
        }

        private async Task<bool> ShowRewardPopup(ControllerBase parentController)
        {
            Log.Info("Not enough coins for min bet requesting coins");
            // The asset download is requested before the coin request, so it can run while coins
            // are being requested.
            _assetsHandler.RequestResources("min_bet_reward_popup");
            
            double coinsGranted;
            bool assetsLoaded;
            // The overlay is disposed when this block ends, before any popup is created.
            using (_overlayFactory.Show(parentController.ViewContext))
            {
                coinsGranted = await _playOnLowBetService.RequestCoins();
                assetsLoaded = await _assetsHandler.WaitWithCancellationWithTimeout(
                    "min_bet_reward_popup", parentController.StopToken, _assetsHandler.DefaultDownloadTimeout);
            }
            
            // A zero or negative grant, missing assets or a stopped parent ends the flow without
            // changing the balance.
            if (coinsGranted <= double.Epsilon || !assetsLoaded || parentController.StopToken.IsCancellationRequested)
            {
                Log.Info($"Popup not shown " +
                         $"coinsGranted:{coinsGranted}, assetsLoaded:{assetsLoaded}, " +
                         $"controller Alive{parentController.StopToken.IsCancellationRequested}");
                return false;
            }
            
            var popup = await _uiFactory.CreateAndInitializeAsync<LowBetRewardPopup>(parentController.StopToken);
            
            if (parentController.StopToken.IsCancellationRequested)
            {
                return false;
            }
            popup.SetCoins(coinsGranted);
            
            // The balance is raised by the grant before the popup shows; for example, 400 plus
            // 1000 granted becomes 1400, with 1000 passed as the second argument.
            _balanceProvider.Balance.SetRealBalanceSilent(
                _balanceProvider.Balance.RealBalance + coinsGranted, coinsGranted);
            

            await parentController.ShowPopup(popup);
            
            // Runs after the ShowPopup task completes, with the same granted amount.
            _balanceUpdater.DecreaseDelta(coinsGranted);
            
            // By this point the balance has already been credited, so a stop only skips the
            // animation.
            if (parentController.StopToken.IsCancellationRequested)
            {
                Log.Info("Controller not alive after popup was shown");
                return false;
            }
            
            _eventBusPublisher.Publish("BRITEVEX.Arena:Coins", "StartCoinsAnimation",
                CoinsFlyAnimation.Api.Settings.CoinsFlyAnimationSettingsFactory.DefaultFromNode(popup.CoinAnimationStartNode));

            return true;
        }

        /// <summary>
        /// Equality counts as enough: a balance equal to the minimum bet gets no coins.
        /// </summary>
        private bool HasEnoughForLowestBet(double minBet)
        {
            return _balanceProvider.Balance.RealBalance >= minBet;
        }
    }
}
