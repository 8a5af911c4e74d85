/*
 * Holds a minigame result as an item type, a single value and an array of values.
 */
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
            /// <summary>
            /// These aliases reuse existing numbers, so Jackpot, Empty and Refill compare equal to
            /// Win, Key and Bat.
            /// </summary>
            Jackpot = Win,
            Empty = Key,
            Refill = Bat,

            // value chosen
            Null = 2
        }
    }

}
