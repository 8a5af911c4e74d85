/*
 * Enables this promotion only when the start-game paytable contains an icon whose name matches the
 * string passed to the base class.
 */
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.AdonisPromo
{
    internal class AdonisPromoRepository : PaytableIconPromoRepositoryBase
    {
        // ReSharper disable once StringLiteralTypo
        public AdonisPromoRepository() : base("unused promo icon") { }
    }
}
