/*
 * Rewrites a grid of visible icons in place, turning every wild into the icon for its reel so that
 * regular and gold wilds get a distinct icon on each reel.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    public class AmericanEagleHelpers
    {
        public static void ReplaceIcons(List<List<int>> viewReels)
        {
            // The outer index is the reel and selects the ReplacingIconReels row, so a 2 on reel 2
            // becomes 13. A wild on a reel past index 2 throws, because the table has only three
            // rows.
            for (var reelIter = 0; reelIter < viewReels.Count; reelIter++)
            {
                for (var rowIter = 0; rowIter < viewReels[reelIter].Count; rowIter++)
                {
                    switch (viewReels[reelIter][rowIter])
                    {
                        case AmericanEagleConstants.RegularWildIndex:
                            viewReels[reelIter][rowIter] = AmericanEagleConstants.ReplacingIconReels[reelIter][0];
                            break;
                        case AmericanEagleConstants.GoldWildIndex:
                            viewReels[reelIter][rowIter] = AmericanEagleConstants.ReplacingIconReels[reelIter][1];
                            break;
                    }
                }
            }
        }
    }
}
