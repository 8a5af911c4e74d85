/*
 * Orders icons by configured groups. An icon belongs to the first group whose id list contains its
 * id. Two ungrouped icons use the default function. An ungrouped icon sorts before a grouped one.
 * A group at a lower index sorts after a group at a higher index. Within one group, the group's
 * own function decides if it has one, and otherwise the icons compare equal.
 */
using System;
using System.Collections.Generic;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconComparers
{
    public class GroupsIconComparerInfo
    {
        /// <summary>
        /// GroupIconComparerFactory may rewrite these ids in place into complex symbol indexes.
        /// </summary>
        public readonly int[] IconIds;
        public readonly Func<IconsInfo, IconsInfo, int> ComparisonFunc;

        public GroupsIconComparerInfo(int[] iconIds, Func<IconsInfo, IconsInfo, int> comparisonFunc = null)
        {
            IconIds = iconIds;
            ComparisonFunc = comparisonFunc;
        }
    }

    internal class GroupsIconComparer : IComparer<IconsInfo>
    {
        private readonly GroupsIconComparerInfo[] _comparerInfos;
        private readonly Func<IconsInfo, IconsInfo, int> _defaultComparisonFunc;

        public GroupsIconComparer(GroupsIconComparerInfo[] comparerInfos, Func<IconsInfo, IconsInfo, int> defaultComparisonFunc)
        {
            _comparerInfos = comparerInfos;
            _defaultComparisonFunc = defaultComparisonFunc;
        }

        public int Compare(IconsInfo a, IconsInfo b)
        {
            // FindIndex returns -1 for an icon in no group. With overlapping groups, the earlier
            // group claims the icon.
            var aGroupIndex = Array.FindIndex(_comparerInfos, info => Array.Exists(info.IconIds, i => i == a.Id));
            var bGroupIndex = Array.FindIndex(_comparerInfos, info => Array.Exists(info.IconIds, i => i == b.Id));

            var comparisonResult = 0;

            if (aGroupIndex == -1 && bGroupIndex == -1)
            {
                comparisonResult = _defaultComparisonFunc(a, b);
            }
            else
            {
                // When only one icon is grouped, raw indexes are compared, so -1 sorts first. When
                // both are grouped, the comparison is reversed: for groups 0 and 1, 1.CompareTo(0)
                // is 1, so the group-0 icon sorts after.
                comparisonResult = aGroupIndex == -1 || bGroupIndex == -1 ? aGroupIndex.CompareTo(bGroupIndex) : bGroupIndex.CompareTo(aGroupIndex);

                // A result of 0 here means both icons are in the same group, because -1 is never
                // compared with itself on this branch. Indexing _comparerInfos with aGroupIndex is
                // therefore in range.
                if (comparisonResult == 0 && comparisonResult == 0 && _comparerInfos[aGroupIndex].ComparisonFunc != null)
                {
                    comparisonResult = _comparerInfos[aGroupIndex].ComparisonFunc(a, b);
                }
            }

            return comparisonResult;
        }
    }
}
