/*
 * Restore payload carrying an array of win types and an array of integer values.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame324
{
    public class RestoreDto: DtoBase
    {
        public WinType[] Results;
        public int[] Values;
    }
}
