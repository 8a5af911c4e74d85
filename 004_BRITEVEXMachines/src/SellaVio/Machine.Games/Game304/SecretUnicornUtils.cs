/*
 * Helpers for the respin feature that read restored icon positions from spin responses. Positions
 * arrive as boxed row-major flat indexes, index = line*columns + reel, and are split back into
 * reel and line with % and /. GetAddedIconsParams finds the positions that are new since the
 * previous response. GetRespinIconsAnticipationParams groups those positions per reel into runs of
 * consecutive lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Respin;

namespace BRITEVEX.Machines.Slots.Games.Game304
{
    internal static class SecretUnicornUtils
    {
        private static Random _random = new Random();

        /// <summary>
        /// Holds max-1 consecutive ids starting at the smallest sticky id, minus 0 and the sticky
        /// ids. For sticky ids {3,5}, this gives 4 and 6. StickyIcons must not be empty, because
        /// Min and Max throw on an empty sequence.
        /// </summary>
        private static List<int> _nonStickyIcons =
            Enumerable.Range(SecretUnicornConst.StickyIcons.Min(), SecretUnicornConst.StickyIcons.Max() - 1)
                .Except(new[] {0})
                .Except(SecretUnicornConst.StickyIcons)
                .ToList();


        public static int GetRandomNonStickyId()
        {
            // Next excludes its upper bound, so every list index can be picked.
            return _nonStickyIcons[_random.Next(0, _nonStickyIcons.Count)];
        }


        public static int[] GetRestoredIndexes(this object[] restoredIndexes)
        {
            // Null and empty both give an empty array, so callers can call Contains without
            // checking for null.
            return restoredIndexes == null || restoredIndexes.Length == 0
                ? new int[0]
                : restoredIndexes.Select(Convert.ToInt32).ToArray();
        }


        public static IEnumerable<int> GetExcludedReels(this SpinResponseEx response, int slotColumns, int slotLines)
        {
            var excludedReels = new List<int>();
            if (!response.IsRespin())
            {
                return excludedReels;
            }

            var restoredColumns = response.RestoredIconsIndexes.Select(index => Convert.ToInt32(index)%slotColumns).ToList();
            for (var i = 0; i < slotColumns; i++)
            {
                // A reel is excluded when it is fully restored. With 5 columns and 3 lines,
                // indexes 1, 6 and 11 all fall in column 1, so reel 1 is excluded.
                if (restoredColumns.Count(p => p == i) >= slotLines)
                {
                    excludedReels.Add(i);
                }
            }

            return excludedReels;
        }


        public static IEnumerable<RespinItemInfo> GetAddedIconsParams(SpinResponseEx current, SpinResponseEx previous, int slotColumns, bool respinRequiredInCurrentResponce = true)
        {
            var addedReelsAndLinesInfo = new List<RespinItemInfo>();
            if ((!current.IsRespin() && respinRequiredInCurrentResponce) || current.RestoredIconsIndexes == null)
            {
                return addedReelsAndLinesInfo;
            }

            // Earlier positions are subtracted only when the previous response was itself a respin
            // (RespinCount > 0). Otherwise every current position counts as added.
            var previousRestoredIndexes = previous != null && previous.RestoredIconsIndexes != null && previous.RespinCount > 0
                ? previous.RestoredIconsIndexes
                : new object[0];

            addedReelsAndLinesInfo = current.RestoredIconsIndexes
                .Except(previousRestoredIndexes)
                .Select(Convert.ToInt32)
                .Select(p => new RespinItemInfo(p % slotColumns, p / slotColumns))
                .ToList();


            return addedReelsAndLinesInfo;
        }


        /// <summary>
        /// For interval [1, 2, 3] we need:
        /// 2, [1, 2, 3], 0, 
        /// 3, [1, 2], 1, [2, 3], 0
        /// </summary>
        /// <param name="addedIconsInfo"> Added veiled icons start indexes </param>
        /// <param name="maxLinesCount">Max count of lines on reel </param>
        public static IEnumerable<RespinItemInfo> GetRespinIconsAnticipationParams(this IEnumerable<RespinItemInfo> addedIconsInfo, int maxLinesCount)
        {
            var res = new List<RespinItemInfo>();

            var infos = addedIconsInfo.ToList();
            var reels = infos.Select(p => p.Reel).Distinct().ToList();
            foreach (var reel in reels)
            {
                var reel1 = reel;
                var indexes = infos.Where(p => p.Reel == reel1).Select(p => p.Line).OrderBy(p => p).ToList();
                // Run lengths are tried from longest to shortest, so each line joins the longest
                // consecutive run it can. index numbers the runs of each length within a reel.
                for (var i = indexes.Count; i > 0; i--)
                {
                    var index = 0;
                    // j is not advanced after a match, because removing lines shrinks the list.
                    // For lines [1,2,4], length 2 gives (start 1, length 2, index 0), and then
                    // length 1 gives (start 4, length 1, index 0).
                    for(var j = 0; j < indexes.Count - i + 1 && indexes.Count >= i;)
                    {
                        var interval = Enumerable.Range(indexes[j], i).ToList();
                        if (IsOrderedSubset(indexes, interval))
                        {
                            res.Add(new RespinItemInfo(reel1, interval[0], i, index));
                            indexes = indexes.Except(interval).ToList();
                            index++;
                        }
                        else
                        {
                            j++;
                        }
                    }
                }
            }

            return res;
        }

        #region Private Methods

        /// <summary>
        /// Reports whether subset appears in all as one contiguous slice in the same order.
        /// </summary>
        private static bool IsOrderedSubset(IEnumerable<int> all, IEnumerable<int> subset)
        {
            var allList = all.ToList();
            var subsetList = subset.ToList();
            for (var i = 0; i < allList.Count - subsetList.Count + 1; i++)
            {
                if (allList.Skip(i).Take(subsetList.Count).SequenceEqual(subsetList))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
