/*
 * Slot configuration contract holding icon and wild ids, reel and row counts, line layouts and
 * nested win-amount tables, plus a PostInit step.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.GameMode
{
    public interface ISlotConfig
    {
        int[] IconIds { get; }

        int[] Wilds { get; }

        int ReelsCount { get; }

        int RowsCount { get; }

        int[][] LinesInfo { get; }
        
        Dictionary<int, Dictionary<int, double>> IconsWinAmounts { get; }

        void PostInit();
    }
}
