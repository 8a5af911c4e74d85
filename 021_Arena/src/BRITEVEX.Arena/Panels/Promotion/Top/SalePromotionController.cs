/*
 * Manages the sale markers on the sale view outside the normal badge flow. ShowPromoBadges returns
 * false; instead SetBonusIndication runs on start, on personal offer completion and on every bonus
 * data update. Each run clears all five markers and turns on at most one of them.
 */
using BRITEVEX.Analytics;
using BRITEVEX.Promotions.Contracts.View;
using System.Threading.Tasks;
using BRITEVEX.Payments.Service;
using BRITEVEX.Promotions.Model;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Features;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
    public class SalePromotionController : TopPanelPromotionControllerBase
    {
        private readonly IAfterPurchaseBonusIndicatorsService _bonusIndicatorsService;
        private readonly IFeatureProvider _featureProvider;

        private ISalePromotionView SalePromotionView => PropertyHolder.Get<ISalePromotionView>();

        public SalePromotionController(RenvatraAnalytics analytics, GameSession gameSession, 
            IAfterPurchaseBonusIndicatorsService bonusIndicatorsService, IFeatureProvider featureProvider)
            : base(analytics, gameSession)
        {
            _bonusIndicatorsService = bonusIndicatorsService;
            _featureProvider = featureProvider;
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            SalePromotionView.PersonalOfferCompleted += SetBonusIndication;
            _bonusIndicatorsService.DataUpdated += SetBonusIndication;
            
            SetBonusIndication();
        }

        protected override void OnStop()
        {
            SalePromotionView.PersonalOfferCompleted -= SetBonusIndication;
            _bonusIndicatorsService.DataUpdated -= SetBonusIndication;
        }

        protected override void OnDispose()
        {
        }

        public override bool IsEnabled => true;

        /// <summary>
        /// The sale markers are driven by SetBonusIndication rather than by the badge cycle.
        /// </summary>
        public override bool ShowPromoBadges()
        {
            return false;
        }


        public override void ShowPromoIndication()
        {
        }

        public override void ResetPromoIndication()
        {
        }

        /// <summary>
        /// Turns off the drink-on-us, sale and special markers.
        /// </summary>
        public override void HidePromoIndication()
        {
            SalePromotionView.SetDrinkOnUs(false);
            SalePromotionView.ChangeSale(false);
            SalePromotionView.ChangeSpecial(false);
        }

        /// <summary>
        /// Queries both after-purchase bonuses in parallel. After the await it returns if the
        /// controller is no longer alive, so a stopped controller does not touch the view.
        /// Precedence is special, then sale, then the free coins bonus, then the gold bonus, then
        /// the new badge. Example: with sale enabled and the free coins bonus active, only the sale
        /// marker is shown.
        /// </summary>
        private async void SetBonusIndication()
        {
            var isDrinkOnUsTask = _bonusIndicatorsService.HasActiveBonus(AfterPurchaseBonusType.ClaimedWithFreeCoinsBonus);
            var isMgapTask = _bonusIndicatorsService.HasActiveBonus(AfterPurchaseBonusType.ClaimedWithGoldBonus);

            await Task.WhenAll(isDrinkOnUsTask, isMgapTask);

            if (!IsControllerAlive)
            {
                return;
            }

            var isDrinkOnUs = isDrinkOnUsTask.Result;
            var isMgap = isMgapTask.Result;
            
            var isSale = _gameSession.Promotions.IsEnabled(GamePromotion.CoinsSale);
            var isSpecial = _gameSession.Promotions.IsEnabled(GamePromotion.CoinsSale, "special");
            var showNewBadge = _featureProvider.IsSegmentIdEnabled(GameFeature.ShowSaleNew);

            // Every marker is cleared first so that switching from one case to another leaves at
            // most one marker on.
            SalePromotionView.ChangeSpecial(false);
            SalePromotionView.ChangeSale(false);
            SalePromotionView.SetDrinkOnUs(false);
            SalePromotionView.SetMgap(false);
            SalePromotionView.SetNewBadge(false);

            //ask promo after special, because special is more important
            if (isSpecial)
            {
                SalePromotionView.ChangeSpecial(true);
            }
            else if (isSale)
            {
                SalePromotionView.ChangeSale(true);
            }
            else if (isDrinkOnUs)
            {
                SalePromotionView.SetDrinkOnUs(true);
            }
            else if (isMgap)
            {
                SalePromotionView.SetMgap(true);
            }
            else if (showNewBadge)
            {
                SalePromotionView.SetNewBadge(true);
            }
        }
    }
}
