/*
 * Paytable icon promotion repository for this game, which passes a fixed icon name to its base.
 */
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SakuraLegendsPromo
{
    public class SakuraLegendsPromoRepository : PaytableIconPromoRepositoryBase
    {
        public SakuraLegendsPromoRepository() : base("empty promo icon")
        {
        }
    }
}
