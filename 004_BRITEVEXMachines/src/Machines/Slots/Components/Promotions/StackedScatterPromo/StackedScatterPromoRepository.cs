/*
 * Paytable icon promotion repository for the stacked scatter promotion, matched in the pay table
 * by a fixed icon name.
 */
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StackedScatter
{
    internal class StackedScatterPromoRepository : PaytableIconPromoRepositoryBase
    {
        private const string StackedScatterPromoIconName = "Stacked Scatter Promo";

        public StackedScatterPromoRepository() : base(StackedScatterPromoIconName)
        {
        }
    }
}
