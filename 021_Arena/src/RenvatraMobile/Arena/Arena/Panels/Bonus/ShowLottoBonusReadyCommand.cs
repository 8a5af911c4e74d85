/*
 * Shows the lotto bonus popup when the session's bonus is a ready lotto bonus. Execute waits for
 * the remote asset bundle, logs an analytics event and keeps a fade shown while Show runs. Show
 * picks one popup: the premium multiplier promotion for all players first, then the one for
 * premium players, otherwise the ordinary ready popup. The premium variants may offer sharing, and
 * a successful share is saved in the promo settings so it is not offered again. The ordinary popup
 * raises the aggregator's lotto event when the user closes it to run the bonus.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Arena.Arena.LottoBonus.View;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Promotions;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Promotions.Model.Sharing;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;
using Core;
using SM.Segmentation;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using EventBus.Extensions.RemoteApi;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.RegistrationReminders.API.Model;
using ViewContext = SYDENOR.Common.UI.ViewContext;


namespace BRITEVEX.Arena.Panels.Bonus
{
    public class ShowLottoBonusReadyCommand
    {
        private readonly GameSession _gameSession;
        private readonly RenvatraAnalytics _analytics;
        private readonly PromoSettings _promoSettings;
        private readonly PromotionSharingSettings _promotionSharingSettings;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly PromotionsEventsAggregator _promotionsEventsAggregator;
        private readonly IFeatureProvider _featureProvider;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
        private readonly ShareCommandProxy _shareCommandProxy;

        public ShowLottoBonusReadyCommand(GameSession gameSession, RenvatraAnalytics analytics, PromoSettings promoSettings, PromotionSharingSettings promotionSharingSettings, IRemoteAssetsHandler assetsHandler,
            PromotionsEventsAggregator promotionsEventsAggregator, IFeatureProvider featureProvider, ISocialNetworkProfileProvider socialNetworkProfileProvider, ShareCommandProxy shareCommandProxy)
        {
            _gameSession = gameSession;
            _analytics = analytics;
            _promoSettings = promoSettings;
            _promotionSharingSettings = promotionSharingSettings;
            _assetsHandler = assetsHandler;
            _promotionsEventsAggregator = promotionsEventsAggregator;
            _featureProvider = featureProvider;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
            _shareCommandProxy = shareCommandProxy;
        }

        /// <summary>
        /// Returns without any UI when the bonus type is not lotto, the bonus is not ready, or the
        /// assets did not become ready.
        /// </summary>
        public async Task Execute(UIControllerBase controller, System.Func<System.IDisposable> showFadeForLotto)
        {
            if (_gameSession.BonusModel.BonusTypeId == BonusTypeId.LOTTO_BONUS &&
                _gameSession.BonusModel.IsReady)
            {
                var isAssetsReady = await _assetsHandler.RequestAndWait("lotto_bonus_notification_popups",
                controller.StopToken, controller.ViewContext, controller.OverlayFactory);

                if (!isAssetsReady)
                {
                    return;
                }

                _analytics.LogEvent(ES.Event("WELCOME_POPUP"));

                // The handle from showFadeForLotto is disposed when Show completes or throws, so
                // the fade lasts exactly as long as the popup flow.
                using (showFadeForLotto())
                {
                    await Show(controller);
                }
            }
        }

        private async Task Show(UIControllerBase controller)
        {
            // This check runs after the analytics event and under the fade, so a disabled feature
            // still logs WELCOME_POPUP and then returns with no popup.
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.lotto_bonus))
            {
                return;
            }

            var sharingEnabled = _promotionSharingSettings.SharingEnabled();
            // Each promotion branch needs the promotion enabled and its data allowing the tooltip.
            // When both qualify, the all-players variant wins.
            if (_gameSession.Promotions.IsEnabled(GamePromotion.lotto_bonus_premium_multiplier_all) && CanShowPromoTooltip(GamePromotion.lotto_bonus_premium_multiplier_all))
            {
                // Sharing is offered only when sharing is enabled and this promotion has not been
                // shared. For example, enabled sharing with the shared flag already true gives
                // false.
                var sharingEnabledAndNotYetDone = sharingEnabled && !_promoSettings.IsPromoLottoPremiumMultiplyAllShared;

                if (await SharePromo(controller, GamePromotion.lotto_bonus_premium_multiplier_all, sharingEnabledAndNotYetDone))
                {
                    _promoSettings.IsPromoLottoPremiumMultiplyAllShared = true;
                }

            }
            else if (_gameSession.Promotions.IsEnabled(GamePromotion.lotto_bonus_premium_multiplier_premium) && CanShowPromoTooltip(GamePromotion.lotto_bonus_premium_multiplier_premium))
            {
                var sharingEnabledAndNotYetDone = sharingEnabled && !_promoSettings.IsPropoLottoPremiumMultiplyPremiumShared;

                if (await SharePromo(controller, GamePromotion.lotto_bonus_premium_multiplier_premium, sharingEnabledAndNotYetDone))
                {
                    _promoSettings.IsPropoLottoPremiumMultiplyPremiumShared = true;
                }
            }
            else
            {
                // The fallback popup gets the user's first name, whether segmented lotto progress
                // is enabled, and the required number of days from the lotto bonus model.
                var name = _socialNetworkProfileProvider.FirstName;

                var result = await controller.CreateAndShowPopup<LottoPromoPopupResult, AbstractNode>(controller.OverlayFactory,
                    () => controller.UIFactory.CreateAndInitialize<LottoPromoPopup>().AsReady(name, _featureProvider.IsSegmentIdEnabled(GameFeature.lotto_progress_segmented), _gameSession.BonusModel.LottoBonusModel.RequiredNumberOfDays),
                    controller.ViewContext, ViewContext.ShowingBehaviors<AbstractNode>.NullShowingBehavior());

                // Only a completed result equal to CloseAndRunLottoBonus triggers the lotto event;
                // any other close does nothing more.
                if (result.IsCompleted && result.Result == LottoPromoPopupResult.CloseAndRunLottoBonus)
                {
                    RunLottoBonus();
                }
            }
        }

        private void RunLottoBonus() => _promotionsEventsAggregator.LottoPromoPopupHasBeenShown.Invoke();

        /// <summary>
        /// Reads the promotion's LottoBonusPremiumData and defers to its CanShowTooltip.
        /// </summary>
        private bool CanShowPromoTooltip(GamePromotion promo)
        {
            var promotion = _gameSession.Promotions.Get(promo);

            var data = promotion.GetData<LottoBonusPremiumData>();

            return data.CanShowTooltip();
        }

        /// <summary>
        /// Shows the premium multiplier popup with the promotion's label. Returns true only when
        /// the user chose to share and the share command reported Success.
        /// </summary>
        private async Task<bool> SharePromo(UIControllerBase controller, GamePromotion promo, bool isSharingEnabled)
        {
            var promotion = _gameSession.Promotions.Get(promo);

            var data = promotion.GetData<LottoBonusPremiumData>();

            var result = await controller.CreateAndShowPopup<LottoPromoPopupResult, AbstractNode>(controller.OverlayFactory,
                () => controller.UIFactory.CreateAndInitialize<LottoPromoPopup>().AsLottoPremiumMultiplyAll(data.label, isSharingEnabled),
                controller.ViewContext, ViewContext.ShowingBehaviors<AbstractNode>.NullShowingBehavior());

            // A stop requested while the popup was open ends here with false, so no share is
            // attempted and the shared flag stays unset.
            if (controller.StopToken.IsCancellationRequested)
            {
                return false;
            }

            if (result.IsCompleted && result.Result == LottoPromoPopupResult.CloseAndShare)
            {
                // The sharing payload combines the promotion id and type, the user's first name
                // and the promotion's multiplier. It is sent through the share command proxy
                // together with the controller's view context and stop token.
                var sharing = new SpecialLottoPremiumPromotionSharing(promotion.Id, promotion.Type, _socialNetworkProfileProvider.FirstName, data.multiplier);

                return (await _shareCommandProxy.Execute("BRITEVEX.Sharing", "Share",
                    new ShareParams(sharing, controller.ViewContext, controller.StopToken, RegistrationReminderTriggers.Lower))).ResultType == ShareOperationResult.Success;
            }

            return false;
        }
    }
}
