using BonusGame.Api.Model.Dto;

namespace SM.BonusGame.Common
{
    // The free spins a finished bonus game awards (event "BonusGameFreeSpinsGiven" / "BonusGameReelsArrayGiven" on
    // topic "SM.BonusGame"): how many, in which free spins mode, at which bet, the win they start from and the game fields.
    public class BonusFreeSpinsRewardDataDto
    {
        public BonusGameData BonusGameData;
        public BonusFreeSpinsRewardDataTypes BonusFsRewardType;
        public int FreeSpins;
        public int FreeSpinMode;
        public double FreeSpinsAmount;
        public double InitialFsWinAmount;
        public double BetValue;
        public int[] GameFields;
        public double ExternalGameCombinationAmounts;
    }
}
