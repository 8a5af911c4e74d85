/*
 * Init payload that adds no fields of its own to DtoBase.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame324
{
    public class InitDto: DtoBase
    {
    }
}
