/*
 * Picks the one icon id that a candidate block of reel icons stands for. Wild icons fill in for
 * any icon, and a "double" icon can pair with its base icon. The override plugs into
 * SuperStackDetector's search, where a return of -1 rejects the block. A block made only of wilds
 * is given the largest wild id.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.SuperStacks
{
    public class DoubleIconsSuperStackDetector : SuperStackDetector
    {
        private readonly List<int> _doubleIcons;
        private readonly int _dubleIdOffset;

        public DoubleIconsSuperStackDetector(Size minStackSize, Size reelAreaSize, List<int> wildIconIds, List<int> doubleIcons, int dubleIdOffset)
            : base(minStackSize, reelAreaSize, wildIconIds)
        {
            _doubleIcons = doubleIcons;
            _dubleIdOffset = dubleIdOffset;
        }

        protected override int GetSuperStackIconId(List<IconInfo> iconsList)
        {
            if (iconsList == null || !iconsList.Any())
                return -1;
            var ids = iconsList.Select(p => p.IconId).Distinct().ToList();
            if (ids.Count == 1)
                return ids[0];
            var idsWithoutWild = ids.Except(WildIconIds).ToList();
            switch (idsWithoutWild.Count)
            {
                case 0:
                    return GetWildIcon();
                case 1:
                    return idsWithoutWild[0];
                case 2:
                    // Distinct keeps first-seen order, so both orderings are checked here. With
                    // _dubleIdOffset 100 and ids [5, 105], where 105 is in _doubleIcons, 105 - 100
                    // == 5 and the base id 5 is returned.
                    if (_doubleIcons.Contains(idsWithoutWild[1]) && idsWithoutWild[1] - _dubleIdOffset == idsWithoutWild[0])
                        return idsWithoutWild[0];
                    if (_doubleIcons.Contains(idsWithoutWild[0]) && idsWithoutWild[0] - _dubleIdOffset == idsWithoutWild[1])
                        return idsWithoutWild[1];
                    return -1;
                default:
                    return -1;
            }
        }

        protected override int GetWildIcon()
        {
            return WildIconIds.Max();
        }
    }
}
