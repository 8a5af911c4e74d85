/*
 * Result of one pick, plus every result once the bonus closes.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    public class RoundDto : DtoBase
    {
        public Result RoundResult;
        public Result[] AllResults;
    }
}
