/*
 * Mutable respin fields with no checks. Nothing here keeps Current within Total.
 */
using BonusGame.Api.Model.Dto;

namespace SM.BonusGame.Common
{
    public class BonusRespinsRewardDataDto
    {
        public BonusGameData BonusGameData;
        public int Total;
        public int Current;
        public int RespinMode;
        public double CombinationsWinAmount;
        public double ExternalGameCombinationAmounts;
    }
}
