/*
 * Restore state holding earlier picks, the fail count, and a random index that RestoreConverter
 * leaves at -1 when none was sent.
 */
using System.Collections.Generic;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame314
{
    public class RestoreDto : DtoBase
    {
        public List<int> SelectedIndexes;
        public int FailsCount;
        public int RandomIndex;
    }
}
