/*
 * Promo repository that hands its paytable icon name to PaytableIconPromoRepositoryBase, which
 * supplies all of its behaviour.
 */
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.GoldKnoxPromo
{
    internal class GoldKnoxPromoRepository : PaytableIconPromoRepositoryBase
    {
        private const string GoldKnoxPromotionIconName = "Gold scatter backs promo";

        public GoldKnoxPromoRepository() : base(GoldKnoxPromotionIconName)
        {
        }
    }
}
