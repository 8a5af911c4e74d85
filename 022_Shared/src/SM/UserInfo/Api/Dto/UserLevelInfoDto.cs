/*
 * Carries a user's level, experience text, progress and upcoming level rewards.
 */
using BRITEVEX.Shared.API.UserInfo.Level;

namespace SM.UserInfo.Api.Dto
{
    public class UserLevelInfoDto
    {
        public int level;
        public string experience;
        public UserProgressDto progress;
        public UserLevelRewardDto[] nextRewards;
    }
}
