/*
 * Shows loyalty promotion tooltips on the top panel and handles their share button. ShowTooltips
 * shows a tooltip at most once per session, only when the daily-bonus-slots or gold-only promotion
 * is enabled, and returns false in every case. The share handler is attached in OnStart and
 * removed in OnStop.
 */
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Sharing.API.Command;

namespace BRITEVEX.Arena.Panels.Tooltips
{
    public class TopPanelRewardTooltipsController : TopPanelTooltipsControllerBase
    {
        public TopPanelRewardTooltipsController(
            FaceliftTopPanelTooltips tooltipsView,
            Shared.Settings.PromoSettings promoSettings,
            Shared.Common.Model.GameSession gameSession,
            ICommandFactory commandFactory,
            IOverlayFactory overlayFactory,
            RenvatraAnalytics analytics,
            ShareCommandProxy shareCommandProxy,
            ISocialNetworkProfileProvider socialNetworkProfileProvider
        )
            : base(tooltipsView, promoSettings, commandFactory, overlayFactory, analytics, gameSession, shareCommandProxy, socialNetworkProfileProvider)
        {
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Paired with OnStop so the handler is attached only while the controller runs.
        /// </summary>
        protected override void OnStart()
        {
            TooltipsView.ShareRewardsClicked += HandleShareClicked;
        }

        protected override void OnStop()
        {
            TooltipsView.ShareRewardsClicked -= HandleShareClicked;
        }

        protected override void OnDispose()
        {
        }

        public override bool ShowTooltips()
        {
            // GetFirstEnabled returning null means neither loyalty promotion is enabled.
            bool isAnyLoyaltyPromoEnabled = GameSession.Promotions.GetFirstEnabled(
                GamePromotion.PromoDailyBonusSlots,
                GamePromotion.PromoGoldOnly
                ) != null;

            if (!isAnyLoyaltyPromoEnabled)
                return false;

            // The session flag is set before showing, so later calls in the same session show
            // nothing.
            if (!PromoSettings.HasSeenPromoStatusInThisSession)
            {
                PromoSettings.HasSeenPromoStatusInThisSession = true;
                ShowLoyaltyPromoTooltip();
            }

            return false;
        }

        private void ShowLoyaltyPromoTooltip()
        {
            // The share option needs sharing enabled and PromoXp absent from the promotions
            // already shared.
            bool showShareTooltip = !PromoSettings.SharedPromotions.Contains(PromotionsState.PromoXp) && SharingEnabled;

            // Any loyalty value other than the two handled promotions hides the rewards tooltips.
            switch (PromotionsState.PromoLoyalty)
            {
                case GamePromotion.PromoDailyBonusSlots:
                    TooltipsView.ShowStatusBoostTooltip(showShareTooltip);
                    TrackUi(GamePromotion.PromoDailyBonusSlots);
                    break;
                case GamePromotion.PromoGoldOnly:
                    TooltipsView.ShowDoubleSpTooltip(showShareTooltip);
                    TrackUi(GamePromotion.PromoGoldOnly);
                    break;
                default:
                    HideTooltips();
                    break;
            }
        }

        public override void HideTooltips()
        {
            TooltipsView.HideRewardsTooltips();
        }
        
        /// <summary>
        /// async void event handler: the tooltips are hidden only after SharePromotion completes,
        /// and an exception from it is not caught here.
        /// </summary>
        private async void HandleShareClicked()
        {
            await SharePromotion(PromotionsState.PromoLoyalty);
            HideTooltips();
        }
    }
}
