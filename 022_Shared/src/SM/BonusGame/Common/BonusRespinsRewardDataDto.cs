using BonusGame.Api.Model.Dto;

namespace SM.BonusGame.Common
{
    // The respins a bonus game awards (event "BonusGameRespinsGiven" on topic "SM.BonusGame"): the respin counters, the
    // respin mode and the combination wins the respin feature state carries.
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
