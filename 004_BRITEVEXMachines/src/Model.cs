/*
 * Data carriers for bonus rounds: restored picks and round id, a winner flag, and a round's pick,
 * all results and next round id.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.MiniGame330.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame330
{
    public class RestoreDto : DtoBase
    {
        public PickResult[] RestoredResults;
        public int CurrentRoundId;
    }

    public class WinnerDto : DtoBase
    {
        public bool IsWinner;
    }

    public class RoundDto : WinnerDto
    {
        public PickResult PickResult;
        public PickResult[] AllResults;
        public int NextRoundId;
    }
}
