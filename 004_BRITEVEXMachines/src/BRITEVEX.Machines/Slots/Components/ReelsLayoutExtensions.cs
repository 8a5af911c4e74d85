using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components
{
    /// <summary>
    /// The reels' two layouts as the newer icon enumerators turn them: by reels (each list a reel's icons from the top)
    /// and by lines (each list a line's icons from the left). A reel shorter than a line index has no icon on that line,
    /// so the line holds the icons of the reels that reach it, in reel order.
    /// </summary>
    public static class ReelsLayoutExtensions
    {
        /// <summary>Reels turned into lines (line l: the l-th icon of each reel that has one).</summary>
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

        /// <summary>Lines turned into reelCount reels (reel r: the r-th icon of each line that has one).</summary>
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

        /// <summary>The config's reel strips (one array a reel) as lists, copied.</summary>
        public static List<List<int>> GetSpinedReels(this int[][] spinedReels)
        {
            if (spinedReels == null)
            {
                return null;
            }

            var reels = new List<List<int>>(spinedReels.Length);
            foreach (var reel in spinedReels)
            {
                reels.Add(reel != null ? new List<int>(reel) : new List<int>());
            }
            return reels;
        }

        /// <summary>
        /// The fake reels of a machine from its strips given by lines: each reel turned by a random shift that does not
        /// stop inside a run of a big symbol (as ReelsProbe.PrepareSpinedReels); the result is by reels.
        /// </summary>
        public static List<List<int>> PrepareSpinedReels(this SlotParams slotParams, List<List<int>> lineReels, Random random)
        {
            return ReelsProbe.PrepareSpinedReels(slotParams, lineReels, random, true);
        }
    }
}
