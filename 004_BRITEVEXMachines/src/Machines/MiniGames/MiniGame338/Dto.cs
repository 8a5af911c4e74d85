/*
 * Data carriers for restored choices and pick results, filled by the converters.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame338
{
    public class RestoreDto : DtoBase
    {
        public int[] Selections;
    }

    public class PickDto : DtoBase
    {
        public int Multiplier;
        public int[] Values;
    }
}
