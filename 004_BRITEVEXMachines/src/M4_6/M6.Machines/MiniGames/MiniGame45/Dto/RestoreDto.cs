/*
 * Restore state: remaining picks, intro choice index and already played results.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    public class RestoreDto : DtoBase
    {
        public int Picks;
        public int IntroSelection;
        public Result[] RestoredResults;
        public bool ShowPreviousRound;
    }
}
