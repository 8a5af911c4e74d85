/*
 * Upper-case string codes for scatter kinds: four free spin variants, two paying variants and a
 * mini game. Member names and values differ in places: FreeSpinsScatter holds FREE_SPINS and
 * PayingScatter holds PAYING.
 */
namespace BRITEVEX.Machines.Networking.Constants
{
    public static class ScatterType
    {
        public const string FreeSpinsScatter = "FREE_SPINS";
        public const string IncreaseFreeSpinsWithoutWin = "INCREASE_FREE_SPINS_WITHOUT_WIN";
        public const string FreeSpinsWithProgressive = "FREE_SPINS_WITH_PROGRESSIVE";
        public const string FreeSpinsAtBonusLogic = "FREE_SPINS_AT_BONUS_LOGIC";
        public const string PayingScatter = "PAYING";
        public const string PayingWithoutChoose = "PAYING_WITHOUT_CHOOSE";
        public const string MiniGame = "MINI_GAME";
    }
}
