/*
 * Promotion repository whose behaviour comes entirely from its base class, given one paytable icon
 * name.
 */
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.UnfortunateMonstersPromo
{
    public class UnfortunateMonstersPromoRepository : PaytableIconPromoRepositoryBase
    {
        public UnfortunateMonstersPromoRepository() : base("empty promo icon")
        {
        }
    }
}
