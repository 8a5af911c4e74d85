/*
 * Holds one pick's outcome, chosen index and level.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame29
{
    public class PickDto:DtoBase
    {
        public bool IsWin;
        public int Selection;
        public int Level;
    }
}
