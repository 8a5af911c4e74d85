/*
 * String link names with matching indices: Mega is 0, Super 1, NoLink 2, while RespinStateIndex is
 * 3. BetSumPattern fills {0} through string.Format, so 500 gives TOTAL BET 500.
 */
namespace BRITEVEX.Jackpot.API.Model
{
    public static class CashLinkConstants
    {
        public const string Super = "super";

        public const string Mega = "mega";

        public const string NoLink = "nolink";

        public const string BetSumPattern = "TOTAL BET {0}";

        public const int MegaNum = 0;

        public const int SuperNum = 1;

        public const int NoLinkNum = 2;

        public const int RespinStateIndex = 3;
    }
}
