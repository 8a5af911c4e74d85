/*
 * Converts Soaring Spins reel icon ids between two numbering schemes and finds which reels a
 * respin keeps. Icon ids 5 to 9 have a second form that is 20 higher. ReplaceWithValidIds rewrites
 * whole reels, adding 20 to most of those ids and leaving some as they are. ToShortIconId and
 * ToLongIconId convert a single id in each direction. GetExcludedReels turns a respin's restored
 * icon indexes into distinct column numbers, for use by the balance and respin components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Respin;

namespace BRITEVEX.Machines.Slots.Games.Game296
{
    public static class SoaringSpinsConst
    {
        public const int BonusId = 0;
        /// <summary>
        /// With BonusId at 0 this holds ids 5 through 9; only these ids are ever shifted by the
        /// 20-point offset.
        /// </summary>
        public static List<int> ReplacableIds = new List<int> { BonusId + 5, BonusId + 6, BonusId + 7, BonusId + 8, BonusId + 9 };
    }

    public static class SoaringSpinsUtils
    {

        const int Offset = 20;

        public static IEnumerable<int> GetExcludedReels(SpinResponseEx response, int slotColumns)
        {
            var result = new List<int>();
            // A non-respin response, or a respin without restored indexes, yields an empty
            // sequence, so callers can test it with Any() without a null check.
            if (!RespinUtils.IsRespin(response) || response.RestoredIconsIndexes == null)
            {
                return result;
            }
            // Each flat index maps to its column, e.g. with 5 columns the indexes 3, 8 and 12 give
            // 3, 3 and 2, which Distinct reduces to {3, 2}.
            result.AddRange(response.RestoredIconsIndexes.Select(index => Convert.ToInt32(index) % slotColumns));
            return result.Distinct();
        }

        public static List<List<int>> ReplaceWithValidIds(List<List<int>> viewReels)
        {
            var result = new List<List<int>>();
            for (var i = 0; i < viewReels.Count; i++)
            {
                var newReel = new List<int>();
                int j;
                for (j = 0; j < viewReels[i].Count; j++)
                {
                    newReel.Add(viewReels[i][j]);
                }

                // Walks each reel from the bottom up, changing only index j, so newReel[j - 1]
                // still holds its unchanged value when it is compared.
                j = viewReels[i].Count - 1;
                while (j >= 0)
                {
                    int k = 1;
                    // Example: reel [5, 5, 7] becomes [5, 5, 27], because 7 differs from the 5
                    // above it while the two 5s match and are skipped; reel [5, 5, 5] becomes [25,
                    // 5, 5].
                    if (SoaringSpinsConst.ReplacableIds.Contains(newReel[j]))
                    {
                        if (j == 0)
                        {
                            newReel[j] = ToShortIconIdInternal(newReel[j]);
                        }
                        else if (newReel[j - 1] != newReel[j])
                        {
                            newReel[j] = ToShortIconIdInternal(newReel[j]);
                        } else {
                            // When two equal replaceable ids sit next to each other, neither is
                            // shifted and both rows are skipped; a third equal id above them is
                            // judged on its own.
                            k = 2;
                        }
                    }
                    j -= k;
                }

                result.Add(newReel);
            }
            return result;
        }

        internal static int ToLongIconId(int id)
        {
            // Undoes the shift: ids 25 to 29 become 5 to 9, and any other id is returned
            // unchanged.
            if (!SoaringSpinsConst.ReplacableIds.Contains(id - Offset))
            {
                return id;
            }
            return id - Offset;
        }

        internal static int ToShortIconId(int id)
        {
            if (!SoaringSpinsConst.ReplacableIds.Contains(id))
            {
                return id;
            }

            return ToShortIconIdInternal(id);
        }

        private static int ToShortIconIdInternal(int id)
        {
            return id + Offset;
        }
    }
}
