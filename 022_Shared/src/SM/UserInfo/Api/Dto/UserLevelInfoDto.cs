using BRITEVEX.Shared.API.UserInfo.Level;

namespace SM.UserInfo.Api.Dto
{
    /// <summary>
    /// The user's level as the newer level service answers it: the experience comes as text (it may pass a long),
    /// the progress towards the next level, and the rewards of the next level.
    /// </summary>
    public class UserLevelInfoDto
    {
        public int level;
        public string experience;
        public UserProgressDto progress;
        public UserLevelRewardDto[] nextRewards;
    }
}
