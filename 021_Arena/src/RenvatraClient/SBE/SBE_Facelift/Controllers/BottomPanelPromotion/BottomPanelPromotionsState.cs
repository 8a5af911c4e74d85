/*
 * Mutable holder of the bottom panel's chosen promotions, stored in PropertyHolder and read back
 * by type by the bottom-panel controllers.
 */
using BRITEVEX.Promotions.Model;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    public class BottomPanelPromotionsState
    {
        public GamePromotion PromoBonus;
        public GamePromotion PromoGifts;
        public GameFeature PromoBonusFeature;
        public bool PromoTournamania;
    }
}
