/*
 * Holds the goals and the pick limit for starting the bonus game.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class StartBonusGameDto : DtoBase
    {
        public int[] Goals;
        public int PickCount;
    }
}
