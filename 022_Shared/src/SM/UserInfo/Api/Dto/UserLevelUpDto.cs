using BRITEVEX.Shared.API.UserInfo.Level;

namespace SM.UserInfo.Api.Dto
{
    /// <summary>
    /// The newer level service's answer to a level-up: the user's level after it, the rewards the level-up gave, and
    /// the token to share the level-up with.
    /// </summary>
    public class UserLevelUpDto
    {
        public UserLevelInfoDto user;
        public UserLevelRewardDto[] levelUpRewards;
        public string shareToken;
    }
}
