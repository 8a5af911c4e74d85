/*
 * Computes the white wedge multiplier of a bonanza booster for a game session, adding the
 * promotion's extra multiplier while the double white wedges promotion is enabled.
 */
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Boosters.API.Model.Boosters
{
    public static class BonanzaBoosterSessionExt
    {
        public static double GetWhiteMultiplier(this BonanzaBooster bonanza, GameSession gameSession)
        {
            double multiplier = bonanza.Multiplier;
            var promotions = gameSession.Promotions;
            if (promotions != null && promotions.IsEnabled(GamePromotion.DoubleWhiteWedges, false))
            {
                // The bonus is added, not multiplied: a base of 2 with promotion data of 1 gives
                // 3.
                multiplier += promotions.Get(GamePromotion.DoubleWhiteWedges).GetData<WhiteWedgeBonanzaData>().multiplier;
            }
            return multiplier;
        }
    }
}
