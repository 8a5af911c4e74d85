/*
 * Bundles the settings for one icon that has per-reel static and animated name patterns, along
 * with the reels it applies to. The constructor throws InvalidOperationException when reels is
 * null; otherwise it copies all four arguments into public fields that stay writable afterwards.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
    public class PerReelIconParam
    {
        public int IconIndex;
        public string IconStaticPattern;
        public string IconAnimPattern;
        public int[] Reels;

        public PerReelIconParam(int iconIndex, string iconStaticPattern, string iconAnimPattern, int[] reels)
        {
            if (IconIndex < 0)
            {
                throw new InvalidOperationException("Icon index is incorrect.");
            }
            if (reels == null)
            {
                throw new InvalidOperationException("Reels array is null.");
            }

            IconIndex = iconIndex;
            IconStaticPattern = iconStaticPattern;
            IconAnimPattern = iconAnimPattern;
            Reels = reels;
        }
    }
}
