/*
 * Configures the shared paytable-icon promo repository base with this game's promo icon name.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.NashvilleNightsPromo
{
    public class NashvilleNightsPromoRepository : Common.PaytableIconPromoRepositoryBase
    {
        public NashvilleNightsPromoRepository() : base("Sticky Scatter Promo Sticked Wild") { }
    }
}
