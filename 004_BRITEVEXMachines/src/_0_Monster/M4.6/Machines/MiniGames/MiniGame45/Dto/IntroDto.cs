/*
 * Intro data holding the pick count, read from levelAmount.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    public class IntroDto : DtoBase
    {
        public int Picks;
    }
}
