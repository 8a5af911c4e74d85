/*
 * Result of one MiniGame314 step: the chosen index, fail count and finished flag.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame314
{
    public class BeerDto : DtoBase
    {
        public int SelectedIndex;
        public int FailsCount;
        public bool Finished;
    }
}
