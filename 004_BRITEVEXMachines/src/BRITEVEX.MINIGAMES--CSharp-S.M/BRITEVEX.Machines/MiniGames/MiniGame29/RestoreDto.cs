/*
 * Carries the restored picks, in the order the server saved the levels.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame29
{
    public class RestoreDto : DtoBase
    {
        public PickDto[] History;
    }
}
