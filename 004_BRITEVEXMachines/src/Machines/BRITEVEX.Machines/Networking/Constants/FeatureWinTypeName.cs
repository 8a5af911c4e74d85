/*
 * String constants naming the fields of a feature win, such as multiplier, coins, jackpot ids and
 * the free spin mode id. Using them in place of literals keeps a single spelling for each field.
 * Every value equals its member name with a lower-case first letter, so MinTotalBet holds
 * minTotalBet.
 */
namespace BRITEVEX.Machines.Networking.Constants
{
    public static class FeatureWinTypeName
    {
        public const string Multiplier = "multiplier";
        public const string MinTotalBet = "minTotalBet";
        public const string AverageTotalBetId = "averageTotalBetId";
        public const string ProgressiveId = "progressiveId";
        public const string Coins = "coins";
        public const string Coordinate = "coordinate";
        public const string GameFields = "gameFields";
        public const string JackpotType = "jackpotType";
        public const string JackpotId = "jackpotId";
        public const string BonusGame = "bonusGame";
        public const string FreeSpins = "freeSpins";
        public const string FreeSpinModeId = "freeSpinModeId";
        public const string CollectingItem = "collectingItem";
        public const string FeatureRanges = "featureRanges";
    }
}
