/*
 * Enables the sticky wilds promotion when at least one promo icon name is found in the start game
 * pay table, storing those icon ids. The names come from the virtual SetStickyPromoIconNames, so
 * subclasses can change them before the lookup. Spin responses change nothing.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds
{
    public class StickyWildsPromotionRepository : IPromotionRepository
    {
        private const string StickyWildPromoIconNames = "Sticky Wild";

        public List<int> StickyPromoIconIndexes = new List<int>();

        protected List<string> StickyPromoIconNames = new List<string>();

        public bool PromoEnabled => StickyPromoIconIndexes.Count != 0;

        public void Initialize(StartGameResponseEx response)
        {
            SetStickyPromoIconNames();
            // Without a pay table no ids are added, and PromoEnabled stays false.
            if (response.PayTable != null)
            {
                foreach (string promoIconName in StickyPromoIconNames)
                {
                    NrePayTable payTable = response.PayTable.GetIconByName(promoIconName);
                    if (payTable != null)
                    {
                        StickyPromoIconIndexes.Add(payTable.id);
                    }
                }
            }
        }

        public void SetResponse(SpinResponseEx response)
        {
        }

        protected virtual void SetStickyPromoIconNames()
        {
            StickyPromoIconNames.Add(StickyWildPromoIconNames);
        }
    }
}
