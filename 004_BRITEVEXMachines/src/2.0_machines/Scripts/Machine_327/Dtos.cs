/*
 * Plain data carriers. InitDto holds the server amounts, RestoreDto and RoundDto extend it with
 * pick results, and PickResult pairs a selection with a won item index and its kind.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame327
{
    public class InitDto : DtoBase
    {
        public int[] Amounts;
    }
    
    public class RestoreDto : InitDto
    {
        public PickResult[] AllResults;
    }
    
    public class RoundDto : InitDto
    {
        public bool Finished;
        public bool WinAll;
        public PickResult CurrentResult;
        public PickResult[] AllResults;
        public int[] WinnerIds;
    }
    
    public class PickResult
    {
        public int Selection;
        public int WinItemIndex;
        public WinType WinType;
    }
}
