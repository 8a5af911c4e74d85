/*
 * Turns this promotion on only if the start-game paytable holds an icon named by the string given
 * to the base class.
 */
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.ChilliLocoLucyPromo
{
    internal class ChilliLocoLucyPromoRepository : PaytableIconPromoRepositoryBase
    {
        public ChilliLocoLucyPromoRepository() : base("Scatter Pays Lucy Promotion") { }

    }
}
