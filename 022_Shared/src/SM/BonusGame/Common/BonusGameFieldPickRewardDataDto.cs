using BonusGame.Api.Model.Dto;

namespace SM.BonusGame.Common
{
    // The game fields a pick bonus awards (event "BonusGameGameFieldPickGiven" on topic "SM.BonusGame").
    public class BonusGameFieldPickRewardDataDto
    {
        public BonusGameData BonusGameData;
        public BonusGameFieldPickInfo[] BonusGameFieldPickInfos;
    }
}
