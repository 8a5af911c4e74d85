/*
 * Scans a payline from the first reel rightward, counting a run of one icon with wilds standing in
 * anywhere, and reports that icon and the run length.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.GameMode
{
    public class LeftToRightWinLineDetector : IWinLineDetector
    {
        public WinLineInfo GetWinLine(int[] lineRows, List<List<int>> viewReels, int[] wilds)
        {
            var count = 0;
            var iconId = -1;
            for (var i = 0; i < lineRows.Length; i++)
            {
                // lineRows[i] is the row this line crosses on reel i, so viewReels needs at least
                // lineRows.Length reels.
                var icon = viewReels[i][lineRows[i]];
                // Wilds are tested first, so leading wilds count before any icon is chosen; with
                // wilds {9} and icons 9,3,3,5 the counts go 1, 2, 3, then stop at 5, giving (3,
                // 3).
                if (Array.IndexOf(wilds, icon) >= 0 || icon == iconId)
                {
                    count++;
                    continue;
                }
                if (icon != iconId)
                {
                    // A different icon after one was chosen ends the run; if every cell is wild,
                    // iconId stays -1.
                    if (iconId != -1) {
                        break;
                    }
                    iconId = icon;
                    count++;
                }
            }
            return new WinLineInfo(iconId, count);
        }
    }
}
