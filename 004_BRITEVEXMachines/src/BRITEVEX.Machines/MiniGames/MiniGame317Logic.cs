using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame317
{
    public class ResultDto : DtoBase
    {
		public ItemTypes ItemType;
        public int ItemValue;
        public int[] ItemValues;

        public enum ItemTypes
        {
            Bat = -1,
            Key = 0,
            Win = 1,

            // Another version's names (its ResultConvertor reads the server icon's sign as Bat/Key/Win do):
            // a jackpot is a positive icon, an empty one zero, a refill negative.
            Jackpot = Win,
            Empty = Key,
            Refill = Bat,

            // FrameHandler's no-result case. Value chosen: no file of the sources gives it.
            Null = 2
        }
    }

}
