using BRITEVEX.Promotions.Model;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    public partial class GiftPromotionController
    {
        // The gifts icon's badge for the gifts promotion running now: the mystery gift's (with its texts and multiplier)
        // while it runs and the user is in its segment, the jumbo gifts' and spins' gifts badge, the coins gift badge, the
        // collect-all "open now" badge; no badge when no gifts promotion runs.
        private void ShowGiftsPromoIndication()
        {
            var promoGifts = PromotionsState.PromoGifts;

            if ((promoGifts == GamePromotion.MysteryGift || promoGifts == GamePromotion.MysteryGiftActivated)
                && _featureProvider.IsSegmentIdEnabled(GameFeature.MysteryGift))
            {
                var promoModel = _gameSession.Promotions.Get(promoGifts);
                var promoData = promoModel != null ? promoModel.GetData<MysteryGiftMultiplier>() : null;

                if (promoData != null && promoData.showIndication)
                {
                    GiftPromotionView.ShowMysteryGiftBadge(promoData);
                    return;
                }

                GiftPromotionView.HideGiftBadge();
                return;
            }

            switch (promoGifts)
            {
                case GamePromotion.Gifts1000:
                case GamePromotion.Gifts10:
                    GiftPromotionView.ShowGiftsBadge();
                    break;
                case GamePromotion.Coins20:
                    GiftPromotionView.ShowCoinsGiftBadge();
                    break;
                case GamePromotion.CollectAll:
                    GiftPromotionView.ShowOpenNowBadge();
                    break;
                default:
                    GiftPromotionView.HideGiftBadge();
                    break;
            }
        }
    }
}
