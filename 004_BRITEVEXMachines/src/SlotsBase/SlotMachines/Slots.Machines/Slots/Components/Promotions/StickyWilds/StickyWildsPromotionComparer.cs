/*
 * Orders icons so that those with the given sticky wild id sort after all others, while icons in
 * the same group compare equal. Example: a wild x against a non-wild y returns 1, and the reverse
 * returns -1.
 */
using System.Collections.Generic;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds
{
    public class StickyWildsPromotionComparer : IComparer<IconsInfo>
    {
        private readonly int _stickyWildIndex;

        public StickyWildsPromotionComparer(int stickyWildIndex)
        {
            _stickyWildIndex = stickyWildIndex;
        }

        public int Compare(IconsInfo x, IconsInfo y)
        {
            var isWild1 = x.Id == _stickyWildIndex;
            var isWild2 = y.Id == _stickyWildIndex;
            if ((isWild1 && isWild2) || (!isWild1 && !isWild2))
            {
                return 0;
            }
            else if (!isWild1)
            {
                return -1;
            }
            return 1;
        }
    }
}
