/*
 * Gives the shared paytable-icon promo repository base the icon name used by this game.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.OrientalSecretsPromo
{
    public class OrientalSecretsPromoRepository : Common.PaytableIconPromoRepositoryBase
    {
        public OrientalSecretsPromoRepository() : base("Sticky Wild") { }
    }
}
