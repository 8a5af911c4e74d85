/*
 * Converts reel grids between reel-major and line-major order, turns jagged arrays into lists, and
 * forwards preparation of spun reels to ReelsProbe. Each conversion returns null for null input
 * and otherwise builds new lists.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components
{
    public static class ReelsLayoutExtensions
    {
        /// <summary>
        /// Transposes reels into lines, and the line count is the length of the longest reel. Short
        /// reels are skipped rather than padded, so later icons shift left. Example: reels
        /// [[1,2],[3]] give lines [[1,3],[2]].
        /// </summary>
        public static List<List<int>> ToLineReel(this List<List<int>> reels)
        {
            if (reels == null)
            {
                return null;
            }

            var lineCount = 0;
            foreach (var reel in reels)
            {
                lineCount = Math.Max(lineCount, reel.Count);
            }

            var lines = new List<List<int>>(lineCount);
            for (var line = 0; line < lineCount; line++)
            {
                var icons = new List<int>(reels.Count);
                foreach (var reel in reels)
                {
                    if (reel.Count > line)
                    {
                        icons.Add(reel[line]);
                    }
                }
                lines.Add(icons);
            }
            return lines;
        }

        /// <summary>
        /// Transposes back using an explicit reel count. Short lines leave the matching reels
        /// short, and reelCount 0 gives an empty list. Example: lines [[1,3],[2]] with 2 give
        /// [[1,2],[3]].
        /// </summary>
        public static List<List<int>> ToReelLine(this List<List<int>> lines, int reelCount)
        {
            if (lines == null)
            {
                return null;
            }

            var reels = new List<List<int>>(reelCount);
            for (var reel = 0; reel < reelCount; reel++)
            {
                var icons = new List<int>(lines.Count);
                foreach (var line in lines)
                {
                    if (line.Count > reel)
                    {
                        icons.Add(line[reel]);
                    }
                }
                reels.Add(icons);
            }
            return reels;
        }

        public static List<List<int>> GetSpinedReels(this int[][] spinedReels)
        {
            if (spinedReels == null)
            {
                return null;
            }

            var reels = new List<List<int>>(spinedReels.Length);
            foreach (var reel in spinedReels)
            {
                // A null inner array becomes an empty list, so the number of reels is kept.
                reels.Add(reel != null ? new List<int>(reel) : new List<int>());
            }
            return reels;
        }

        public static List<List<int>> PrepareSpinedReels(this SlotParams slotParams, List<List<int>> lineReels, Random random)
        {
            // Always passes true as the fourth argument to ReelsProbe.
            return ReelsProbe.PrepareSpinedReels(slotParams, lineReels, random, true);
        }
    }
}
