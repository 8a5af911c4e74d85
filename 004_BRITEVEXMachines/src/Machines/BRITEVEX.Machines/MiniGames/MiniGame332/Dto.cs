/*
 * Field-only result objects, each filled by its converter from a server response. Members the
 * converters set but which are not declared here, such as Icons, TotalWin and LevelAmount, come
 * from DtoBase.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    public class LondonStartDto : DtoBase
    {
        public int[] BigBenValues;
    }

    public class StarDto : DtoBase
    {
        public int SelectedIndex;
        public int BigBenIndex;
        public bool Finished;
        public bool WinFreeSpins;
    }

    public class LondonRestoreDto : DtoBase
    {
        public int[] BigBenValues;
        public int[] SelectedIndexes;
    }

    public class WendyStartDto : DtoBase
    {

    }
    public class WendyRestoreDto : DtoBase
    {
        public int PeterLifes;
        public int HookLifes;
        public int CurrentRoundIndex;
        public int[] SelectedIndexes;
        public int[] SelectedValues;
    }

    public class WendyDto : DtoBase
    {
        public int SelectedIndex;
        public int PeterLifes;
        public int HookLifes;
        public int[] Values;
        public WinTypes WinType;
        /// <summary>
        /// WendyConverter starts this at Continue and changes it only when more than one value
        /// arrives.
        /// </summary>
        public WendyGameState State;
    }

    public class WinDto : DtoBase
    {
        public int SelectedIndex;
        public int[] Values;
        public WendyGameState State;
    }
}
