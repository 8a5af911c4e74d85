/*
 * Sticky-wilds promotion repository whose list of sticky promo icon names also contains the
 * multiplier wild name, added after the base names.
 */
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LovePandaStickyWildPromo
{
    internal class LovePandaStickyWildsPromotionRepository : StickyWildsPromotionRepository
    {
        private const string StickyWildWithMultiplierPromoIconName = "Sticky Wild X";

        protected override void SetStickyPromoIconNames()
        {
            // The base call comes first, so its names are kept and this entry is appended rather
            // than replacing them.
            base.SetStickyPromoIconNames();

            StickyPromoIconNames.Add(StickyWildWithMultiplierPromoIconName);
        }
    }
}
