/*
 * Passes a fixed icon name to the shared paytable-icon promo repository base.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.MammothPromo
{
    internal class MammothPromoRepository : Common.PaytableIconPromoRepositoryBase
    {
        public MammothPromoRepository() : base("unused promo icon") { }
    }
}
