/*
 * Contract mapping one payline, the visible reels and the wild ids to a WinLineInfo.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.GameMode
{
    public interface IWinLineDetector
    {
        WinLineInfo GetWinLine(int[] lineRows, List<List<int>> viewReels, int[] wilds);
    }
}
