/*
 * Mutable bag of public fields for a free-spins reward. BonusFsRewardType defaults to
 * AddFreeSpins, and GameFields stays null unless it is assigned.
 */
using BonusGame.Api.Model.Dto;

namespace SM.BonusGame.Common
{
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
