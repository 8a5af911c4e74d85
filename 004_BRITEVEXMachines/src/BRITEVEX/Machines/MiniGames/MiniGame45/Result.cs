namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    /// <summary>One pick of a round: the item picked (Selection), what it gave (WinType) and how much (Value: coins or picks).</summary>
    public class Result
    {
        public int Selection;
        public WinType WinType;
        public int Value;

        /// <summary>The rounds' name for the kinds of WinType.</summary>
        public static class WinTypeEnum
        {
            public const MiniGame45.WinType Win = MiniGame45.WinType.Win;
            public const MiniGame45.WinType Picks = MiniGame45.WinType.Picks;
        }
    }
}
