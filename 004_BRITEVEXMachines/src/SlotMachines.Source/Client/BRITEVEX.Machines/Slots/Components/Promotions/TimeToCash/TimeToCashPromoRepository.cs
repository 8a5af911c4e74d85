/*
 * Promotion repository whose behaviour comes entirely from its base class, given one paytable icon
 * name.
 */
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.TimeToCash
{
    public class TimeToCashPromoRepository : PaytableIconPromoRepositoryBase
    {
        public TimeToCashPromoRepository() : base("time machine promo empty icon")
        {
        }
    }
}
