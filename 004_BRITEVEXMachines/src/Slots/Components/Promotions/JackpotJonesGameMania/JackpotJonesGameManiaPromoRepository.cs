/*
 * Promo repository keyed to the name "Jackpot Jones Game Mania", with all behaviour inherited from
 * PaytableIconPromoRepositoryBase.
 */
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.JackpotJonesGameMania
{
    internal class JackpotJonesGameManiaPromoRepository : PaytableIconPromoRepositoryBase
    {
        public JackpotJonesGameManiaPromoRepository() : base("Jackpot Jones Game Mania")
        {
        }
    }
}
