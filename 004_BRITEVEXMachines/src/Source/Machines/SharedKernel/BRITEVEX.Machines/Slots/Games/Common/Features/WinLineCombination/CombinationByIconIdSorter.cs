/*
 * Orders win combinations by the priority icon they contain: one holding an icon earlier in the
 * priority list sorts first, ones with no priority icon come after those, and nulls go last.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Networking.Infos;

    public class CombinationByIconIdSorter : IComparer<CombinationInfo>
    {
        private readonly int[] _priorityIconIds;

        public CombinationByIconIdSorter(int[] priorityIconIds)
        {
            // An empty list would leave every combination at index -1 and make them all compare
            // equal, so it is rejected up front.
            if (priorityIconIds == null || priorityIconIds.Length == 0)
            {
                throw new InvalidOperationException("priorityIconIds can't be null or empty'");
            }

            _priorityIconIds = priorityIconIds;
        }

        public int Compare(CombinationInfo x, CombinationInfo y)
        {
            if (x == null && y == null)
            {
                return 0;
            }

            if (x != null && y == null)
            {
                return -1;
            }
            
            if (x == null)
            {
                return 1;
            }

            // Each index is the first priority position whose icon appears anywhere in the
            // combination; e.g. priorities {7, 2} and icons {2, 9} give index 1, and no match
            // gives -1.
            var xIndex = Array.FindIndex(_priorityIconIds, i => x.Icons.Any(p => p.IconId == i));
            var yIndex = Array.FindIndex(_priorityIconIds, i => y.Icons.Any(p => p.IconId == i));

            if (xIndex == yIndex)
            {
                return 0;
            }
            
            if (xIndex == -1)
            {
                return 1;
            }
            
            if (yIndex == -1)
            {
                return -1;
            }
            
            if (xIndex <= yIndex)
            {
                return -1;
            }
            
            return 1;
        }
    }
}
