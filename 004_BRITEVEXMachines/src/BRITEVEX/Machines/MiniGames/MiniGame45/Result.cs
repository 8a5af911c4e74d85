/*
 * Plain data for one selection with its value and win type. WinTypeEnum repeats the two WinType
 * members as constants.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    public class Result
    {
        public int Selection;
        public WinType WinType;
        public int Value;

        public static class WinTypeEnum
        {
            public const MiniGame45.WinType Win = MiniGame45.WinType.Win;
            public const MiniGame45.WinType Picks = MiniGame45.WinType.Picks;
        }
    }
}
