/*
 * Chooses which gift badge the bottom panel shows for the current gift promotion.
 */
using BRITEVEX.Promotions.Model;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    public partial class GiftPromotionController
    {
        private void ShowGiftsPromoIndication()
        {
            var promoGifts = PromotionsState.PromoGifts;

            // Mystery gift takes priority when its promotion is active and the MysteryGift segment
            // is enabled. With the segment off, these two values fall through to the switch and
            // reach the hide default.
            if ((promoGifts == GamePromotion.MysteryGift || promoGifts == GamePromotion.MysteryGiftActivated)
                && _featureProvider.IsSegmentIdEnabled(GameFeature.MysteryGift))
            {
                var promoModel = _gameSession.Promotions.Get(promoGifts);
                var promoData = promoModel != null ? promoModel.GetData<MysteryGiftMultiplier>() : null;

                // A missing promotion model, missing data or showIndication set to false each hide
                // the badge, and the method returns before the switch.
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
