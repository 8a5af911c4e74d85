/*
 * Data objects for the bonus: restored room, card indexes and pick history; one pick's selection
 * with per-icon outcome types; and an empty room-choice result.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame12
{
    public class RestoreDto : DtoBase
    {
        public int BonusRoom;
        public int[] CardIndexes;
        public PickDto[] History;
    }

    public class PickDto : DtoBase
    {
        public enum PickType
        {
            Win,
            Lose,
            BigWin
        }

        public int Selection;
        public PickType[] PickTypes;
    }

    public class ChooseRoomDto : DtoBase
    {
    }
}
