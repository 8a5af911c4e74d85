/*
 * Defines the Mega Bonanza booster and extensions that work out its effective wedge multipliers by
 * adding promotion bonuses on top of the booster's own multiplier.
 */
using BRITEVEX.Promotions.Contracts;
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Boosters.API.Model.Boosters
{
    public class BonanzaBooster : MultiplierBooster
    {
        public BonanzaBooster(long timeToFinish, double multipllier) : base(timeToFinish, multipllier)
        {
        }

        public override BoosterType Type => BoosterType.MegaBonanza;
    }

    public static class BonanzaBoosterExt
    {
        /// <summary>
        /// Adds the DoubleWhiteWedges promotion's multiplier to the booster's base while that
        /// promotion is enabled. For example, a base of 2 and a promotion value of 0.5 give 2.5;
        /// otherwise the base is returned unchanged.
        /// </summary>
        public static double GetWhiteMultiplier(this BonanzaBooster bonanza, IPromotionProvider promotionProvider)
        {
            double multiplier = bonanza.Multiplier;
            if (promotionProvider.Promotions.IsEnabled(GamePromotion.DoubleWhiteWedges, false)) //get all of the white slices multipliers
            {
                var whiteWedgeBonanzaData = promotionProvider.Promotions.Get(GamePromotion.DoubleWhiteWedges).GetData<WhiteWedgeBonanzaData>();
                multiplier += whiteWedgeBonanzaData.multiplier;
            }
            return multiplier;
        }

        /// <summary>
        /// Same additive rule using the BlackWedgeMultiplier promotion, so black and white wedges
        /// can end up with different totals.
        /// </summary>
        public static double GetBlackMultiplier(this BonanzaBooster bonanza, IPromotionProvider promotionProvider)
        {
            double multiplier = bonanza.Multiplier;
            if (promotionProvider.Promotions.IsEnabled(GamePromotion.BlackWedgeMultiplier, false)) //get all of the black slices multipliers
            {
                var blackWedgeMultiplierData = promotionProvider.Promotions.Get(GamePromotion.BlackWedgeMultiplier).GetData<BlackWedgeMultiplierData>();
                multiplier += blackWedgeMultiplierData.multiplier;
            }
            return multiplier;
        }
    }
}
