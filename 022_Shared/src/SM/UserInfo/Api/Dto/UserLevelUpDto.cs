/*
 * Carries the levelled-up user info, its rewards and a share token.
 */
using BRITEVEX.Shared.API.UserInfo.Level;

namespace SM.UserInfo.Api.Dto
{
    public class UserLevelUpDto
    {
        public UserLevelInfoDto user;
        public UserLevelRewardDto[] levelUpRewards;
        public string shareToken;
    }
}
