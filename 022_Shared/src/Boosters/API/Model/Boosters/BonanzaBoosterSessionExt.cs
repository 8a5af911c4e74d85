using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Boosters.API.Model.Boosters
{
    // The bonanza's multipliers read from the game session's promotions (the older repository, which answers the newer
    // promotion ids), as the arena's bonus controllers ask them with the session: the same sums as BonanzaBoosterExt's.
    public static class BonanzaBoosterSessionExt
    {
        public static double GetWhiteMultiplier(this BonanzaBooster bonanza, GameSession gameSession)
        {
            double multiplier = bonanza.Multiplier;
            var promotions = gameSession.Promotions;
            if (promotions != null && promotions.IsEnabled(GamePromotion.DoubleWhiteWedges, false))
            {
                multiplier += promotions.Get(GamePromotion.DoubleWhiteWedges).GetData<WhiteWedgeBonanzaData>().multiplier;
            }
            return multiplier;
        }
    }
}
