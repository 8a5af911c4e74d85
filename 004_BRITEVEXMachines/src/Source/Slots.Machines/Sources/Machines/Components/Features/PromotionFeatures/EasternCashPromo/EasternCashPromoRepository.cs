/*
 * Switches this promotion on only when the start-game paytable contains an icon with the name
 * handed to the base constructor.
 */
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.EasternCashPromo
{
    internal class EasternCashPromoRepository : PaytableIconPromoRepositoryBase
    {
        // ReSharper disable once StringLiteralTypo
        public EasternCashPromoRepository() : base("BLAST icon") { }
    }
}
