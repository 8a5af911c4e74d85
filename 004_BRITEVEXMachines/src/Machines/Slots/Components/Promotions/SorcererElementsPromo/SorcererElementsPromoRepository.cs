/*
 * Paytable icon promotion repository for this game, built like the others with a fixed icon name.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.SorcererElementsPromo
{
    using BRITEVEX.Machines.Slots.Components.Promotions.Common;

    internal class SorcererElementsPromoRepository : PaytableIconPromoRepositoryBase
    {
        public SorcererElementsPromoRepository() : base("empty promo icon")
        {
        }
    }
}
