/*
 * Carries only the inherited base fields; MultiplyPointsConverter fills them.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample
{
    public class GlobeDto : DtoBase
    {
    }
}
