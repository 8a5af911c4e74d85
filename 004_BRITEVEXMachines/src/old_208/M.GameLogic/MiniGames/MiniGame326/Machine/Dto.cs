/*
 * Plain data carriers filled by the converters: StartDto from the start response, PickDto from
 * each pick response, and RestoreDto with the raw arrays for resuming.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame326
{
    public class StartDto : DtoBase
    {
        public int[] Values;
        public bool ShowPopup;
    }

    public class PickDto : DtoBase
    {
        public int GirlSector;
        public int MultiplierSector;
        public int NewValue;
        public int NewChoice;
        public int WinValue;
        public bool IsActive;
    }

    public class RestoreDto : DtoBase
    {
        public int[] Values;
        public int[] Choices;
    }
}
