/*
 * Carries a pick count and the last selected index on top of DtoBase.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame275
{
    public class HorseSelectorDto : DtoBase
    {
        public int Picks;
        public int LastSelection;
    }
}
