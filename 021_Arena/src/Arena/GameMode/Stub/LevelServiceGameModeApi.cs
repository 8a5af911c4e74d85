/*
 * Returns fixed level data and makes no request. Every GetUserLevelInfo reports level 10,
 * experience "44", 50 percent progress with "100" xp left, and one upcoming reward of SKU 0 with
 * an amount of 1000. DoLevelUp ignores its level argument and returns that same info with an empty
 * reward array and an empty share token.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Model;
using BRITEVEX.UserBonuses.API.Model.Dto;
using SM.UserInfo.Api;
using SM.UserInfo.Api.Dto;
using UserProgressDto = BRITEVEX.Shared.API.UserInfo.Level.UserProgressDto;
using UserLevelRewardDto = BRITEVEX.Shared.API.UserInfo.Level.UserLevelRewardDto;

namespace BRITEVEX.Arena.GameMode.Stub
{
    public class LevelServiceGameModeApi : ILevelServiceApi
    {
        public Task<UserLevelInfoDto> GetUserLevelInfo()
        {
            return Task.FromResult(GetLevelInfoDto());
        }
        /// <summary>
        /// Builds a new object on each call, so GetUserLevelInfo and DoLevelUp never hand out the
        /// same instance.
        /// </summary>
        private static UserLevelInfoDto GetLevelInfoDto()
        {
            return new UserLevelInfoDto
            {
                level = 10,
                experience = "44",
                progress = new UserProgressDto
                {
                    percent = 50,
                    xpLeft = "100",
                },
                nextRewards = new[]
                {
                    new UserLevelRewardDto
                    {
                        skuId = 0L,
                        skuData = new UserBonusSkuDataDto
                        {
                            amount = 1000
                        }
                    },
                }
            };
        }
        public Task<UserLevelUpDto> DoLevelUp(int level)
        {
            return Task.FromResult(new UserLevelUpDto
            {
                user = GetLevelInfoDto(),
                levelUpRewards = new UserLevelRewardDto[0],
                shareToken = string.Empty,
            });
        }
    }
}
