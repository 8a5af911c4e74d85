using System;
using System.Globalization;
using System.Threading.Tasks;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Shared.API.UserInfo.Level;

namespace BRITEVEX.Shared.API.UserInfo
{
    /// <summary>
    /// The user's level as the level and score services last answered it: the provider the analytics' variables read
    /// (<c>EventStreamingInitializer.InitUserInfo</c>) and the module registers with the service's other interfaces.
    /// </summary>
    public partial class UserInfoService : IUserInfoProvider
    {
        private UserInfoModel _lastUserInfo = UserInfoModel.Empty;
        private UserLevelRewardsDto _lastLevelRewards = UserLevelRewardsDto.Empty;

        public event Action ProgressChanged;

        public int UserLevel
        {
            get { return _lastUserInfo.level; }
        }

        public string Experience
        {
            get { return _lastUserInfo.experience.ToString(CultureInfo.InvariantCulture); }
        }

        public string XpToNextLevel
        {
            get
            {
                var left = Math.Max(0, _lastUserInfo.next_level_experience - _lastUserInfo.experience);
                return left.ToString(CultureInfo.InvariantCulture);
            }
        }

        public float Progress
        {
            get
            {
                var levelSpan = _lastUserInfo.next_level_experience - _lastUserInfo.prev_level_experience;
                if (levelSpan <= 0)
                {
                    return 0f;
                }
                var done = (_lastUserInfo.experience - _lastUserInfo.prev_level_experience) / levelSpan;
                return (float)Math.Min(1.0, Math.Max(0.0, done));
            }
        }

        public string NextLevelReward
        {
            get { return _lastLevelRewards.nextLevelReward.ToString(CultureInfo.InvariantCulture); }
        }

        // Loads what the provider answers with (level, experience, the next level's reward) before the analytics
        // read it (LoadUserInfoExtender); failing services leave the last known values.
        public async Task InitUserInfo()
        {
            await Task.WhenAll(GetUserInfoWithPossibleEmptyData(), GetUserLevelRewardsWithPossibleEmptyData());
        }

        // An empty answer (the services failed) keeps the last known level.
        private UserInfoModel Remember(UserInfoModel userInfo)
        {
            if (userInfo == null || ReferenceEquals(userInfo, UserInfoModel.Empty))
            {
                return userInfo;
            }

            var previous = _lastUserInfo;
            _lastUserInfo = userInfo;
            if (previous.level != userInfo.level || previous.experience != userInfo.experience
                || previous.next_level_experience != userInfo.next_level_experience
                || previous.prev_level_experience != userInfo.prev_level_experience)
            {
                ProgressChanged?.Invoke();
            }
            return userInfo;
        }

        private async Task<UserLevelRewardsDto> RememberRewards(Task<UserLevelRewardsDto> request)
        {
            var rewards = await request;
            if (rewards != null)
            {
                _lastLevelRewards = rewards;
            }
            return rewards;
        }
    }
}
