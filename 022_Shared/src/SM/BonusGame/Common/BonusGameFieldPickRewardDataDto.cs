/*
 * Pairs BonusGameData with an array of field pick infos, which may be null.
 */
using BonusGame.Api.Model.Dto;

namespace SM.BonusGame.Common
{
    public class BonusGameFieldPickRewardDataDto
    {
        public BonusGameData BonusGameData;
        public BonusGameFieldPickInfo[] BonusGameFieldPickInfos;
    }
}
