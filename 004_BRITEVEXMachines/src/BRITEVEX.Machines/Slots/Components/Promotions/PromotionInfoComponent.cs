/*
 * Reads the start-game pay table to decide whether the sticky-wild promotion is active and which
 * icon id it uses, and stores the result in StickyWild during initialization.
 */
using System;
using System.Linq;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Slots.Components.Promotions
{
    public class PromotionInfoComponent : SlotComponentBase
    {
        public StickyWildsPromotionInfo StickyWild;

        protected override void OnInitialize()
        {
            InitializeStickyWildInfo();
        }

        protected void InitializeStickyWildInfo()
        {
            // -1 means no promotion. It stays -1 when the pay table is null, when it has no entry
            // named Sticky Wild (matched case-insensitively), or when that entry's id is already
            // in the static icon mapping. Example: an entry id of 12 that is not mapped gives 12,
            // and HasPromo then returns true.
            int iconId = -1;

            if (StartGameResponse.PayTable != null)
            {
                var stickyResponse = StartGameResponse.PayTable.FirstOrDefault(i => i.name.Equals(StickyWildsPromotionInfo.StickyWildsPromotionIconName, StringComparison.OrdinalIgnoreCase));
                if (stickyResponse != null)
                    iconId = GameEnvironment.IconModel.StaticIconsMapping.ContainsKey(stickyResponse.id) ? -1 : stickyResponse.id;
            }

            StickyWild = new StickyWildsPromotionInfo(iconId);
        }

        public class StickyWildsPromotionInfo
        {
            public static readonly string StickyWildsPromotionIconName = "Sticky Wild";

            public int PromoIconId;

            public StickyWildsPromotionInfo(int promoIconId)
            {
                PromoIconId = promoIconId;
            }

            public bool HasPromo()
            {
                return PromoIconId >= 0;
            }
        }
    }
}
