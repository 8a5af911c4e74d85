/*
 * Holds the user's level, progress fraction, experience strings and next level reward, and raises
 * ProgressChanged when they change. Values come either from server models through Remember and
 * RememberRewards or from pushed updates through Update and SetProgress. Experience is stored as
 * invariant-culture text and parsed back when needed. _nextLevelExperience links the strings so
 * SetProgress can rebuild current experience from the amount still needed. DoLevelUp compares a
 * fresh level with the cached one and raises LevelChanged with a coin reward once the level has
 * risen.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Shared.API.UserInfo.Level;

namespace BRITEVEX.Shared.API.UserInfo
{
    public partial class UserInfoService : IUserInfoService
    {
        /// <summary>
        /// Starts as the Empty sentinel. DoLevelUp checks it by reference to see whether rewards
        /// have ever been stored.
        /// </summary>
        private UserLevelRewardsDto _lastLevelRewards = UserLevelRewardsDto.Empty;

        private int _level;
        private float _progress;
        /// <summary>
        /// Experience values are invariant-culture strings and read "0" until data arrives.
        /// </summary>
        private string _experience = "0";
        private string _xpToNextLevel = "0";
        private string _nextLevelReward = "0";
        /// <summary>
        /// Total experience needed for the next level. While it is 0, SetProgress cannot rebuild
        /// _experience.
        /// </summary>
        private double _nextLevelExperience;

        /// <summary>
        /// Set to true on a successful level up and never reset in this part.
        /// </summary>
        private bool _asyncLevelUpdates;

        public event Action ProgressChanged;

        public event Action<int, LevelUpRewards> LevelChanged;

        public bool IsAsyncLevelUpdatesEnabled
        {
            get { return _asyncLevelUpdates; }
        }

        public int UserLevel
        {
            get { return _level; }
        }

        public string Experience
        {
            get { return _experience; }
        }

        public string XpToNextLevel
        {
            get { return _xpToNextLevel; }
        }

        public float Progress
        {
            get { return _progress; }
        }

        public string NextLevelReward
        {
            get { return _nextLevelReward; }
        }

        /// <summary>
        /// InitUserInfo and Refresh run the same two requests in parallel.
        /// </summary>
        public async Task InitUserInfo()
        {
            await Task.WhenAll(GetUserInfoWithPossibleEmptyData(), GetUserLevelRewardsWithPossibleEmptyData());
        }

        public async Task Refresh()
        {
            await Task.WhenAll(GetUserInfoWithPossibleEmptyData(), GetUserLevelRewardsWithPossibleEmptyData());
        }

        public async Task<LevelUpRewards> DoLevelUp()
        {
            // The level is captured before any await, so the later check measures against the
            // level known at call time.
            var levelBefore = _level;
            // The coins reported come from this captured reward, not from the reward request made
            // after the level check. For example, a cached nextLevelReward of 500 is returned even
            // if the refreshed data differs.
            var rewards = _lastLevelRewards;
            if (ReferenceEquals(rewards, UserLevelRewardsDto.Empty))
            {
                rewards = await GetUserLevelRewardsWithPossibleEmptyData();
            }

            var userInfo = await GetUserInfoWithPossibleEmptyData();
            // There is no level up when the request yields null or Empty, or when the level has
            // not risen. For example, a level of 5 both before and after returns
            // LevelUpRewards.Empty.
            if (userInfo == null || ReferenceEquals(userInfo, UserInfoModel.Empty) || userInfo.level <= levelBefore)
            {
                return LevelUpRewards.Empty;
            }

            await GetUserLevelRewardsWithPossibleEmptyData();

            var coins = rewards == null ? 0 : rewards.nextLevelReward;
            var levelUpRewards = new LevelUpRewards(coins, 0, string.Empty);
            _asyncLevelUpdates = true;
            // The server level may be more than one above levelBefore, but only one reward is
            // reported.
            LevelChanged?.Invoke(userInfo.level, levelUpRewards);
            return levelUpRewards;
        }

        /// <summary>
        /// Example: with _nextLevelExperience at 1000 and xpToNextLevel at "250", _experience
        /// becomes "750". A remaining amount above 1000 yields "0".
        /// </summary>
        public void SetProgress(float progress, Experience xpToNextLevel)
        {
            _progress = Clamp(progress);
            if (xpToNextLevel != null)
            {
                _xpToNextLevel = xpToNextLevel.Value;
                double left;
                // When the total is unknown or the text does not parse, _experience keeps its old
                // value while _xpToNextLevel has already changed.
                if (_nextLevelExperience > 0 && TryParse(xpToNextLevel.Value, out left))
                {
                    _experience = Math.Max(0, _nextLevelExperience - left).ToString(CultureInfo.InvariantCulture);
                }
            }
            ProgressChanged?.Invoke();
        }

        /// <summary>
        /// Null experience, xpToNextLevel or reward keeps the previous strings, but level and
        /// progress are always replaced and the event always fires.
        /// </summary>
        public void Update(int level, float progress, Experience experience, Experience xpToNextLevel, string nextLevelReward)
        {
            _level = level;
            _progress = Clamp(progress);
            if (experience != null)
            {
                _experience = experience.Value;
            }
            if (xpToNextLevel != null)
            {
                _xpToNextLevel = xpToNextLevel.Value;
            }
            if (nextLevelReward != null)
            {
                _nextLevelReward = nextLevelReward;
            }

            double xp, left;
            // The level total is recomputed only when both strings parse. For example, "750" and
            // "250" give 1000.
            if (TryParse(_experience, out xp) && TryParse(_xpToNextLevel, out left))
            {
                _nextLevelExperience = xp + left;
            }
            ProgressChanged?.Invoke();
        }

        /// <summary>
        /// Null and the Empty sentinel pass through without touching any state.
        /// </summary>
        private UserInfoModel Remember(UserInfoModel userInfo)
        {
            if (userInfo == null || ReferenceEquals(userInfo, UserInfoModel.Empty))
            {
                return userInfo;
            }

            var level = userInfo.level;
            var progress = ProgressOf(userInfo);
            var experience = userInfo.experience.ToString(CultureInfo.InvariantCulture);
            // The remaining amount clamps at 0, so experience past the threshold yields "0".
            var xpToNextLevel = Math.Max(0, userInfo.next_level_experience - userInfo.experience).ToString(CultureInfo.InvariantCulture);

            // Unlike Update and SetProgress, this raises ProgressChanged only when a visible value
            // differs.
            var changed = level != _level || progress != _progress || experience != _experience || xpToNextLevel != _xpToNextLevel;
            _level = level;
            _progress = progress;
            _experience = experience;
            _xpToNextLevel = xpToNextLevel;
            _nextLevelExperience = userInfo.next_level_experience;
            if (changed)
            {
                ProgressChanged?.Invoke();
            }
            return userInfo;
        }

        /// <summary>
        /// A null reward leaves both the cached rewards and the reward string unchanged.
        /// </summary>
        private async Task<UserLevelRewardsDto> RememberRewards(Task<UserLevelRewardsDto> request)
        {
            var rewards = await request;
            if (rewards != null)
            {
                _lastLevelRewards = rewards;
                _nextLevelReward = rewards.nextLevelReward.ToString(CultureInfo.InvariantCulture);
            }
            return rewards;
        }

        /// <summary>
        /// Example: prev 1000, next 2000 and experience 1500 give 0.5. A zero or negative span
        /// gives 0.
        /// </summary>
        private static float ProgressOf(UserInfoModel userInfo)
        {
            var levelSpan = userInfo.next_level_experience - userInfo.prev_level_experience;
            if (levelSpan <= 0)
            {
                return 0f;
            }
            return Clamp((float)((userInfo.experience - userInfo.prev_level_experience) / levelSpan));
        }

        /// <summary>
        /// NaN becomes 0, and any other value, infinities included, is clamped into the range 0 to
        /// 1.
        /// </summary>
        private static float Clamp(float progress)
        {
            if (float.IsNaN(progress))
            {
                return 0f;
            }
            return Math.Min(1f, Math.Max(0f, progress));
        }

        /// <summary>
        /// Uses the invariant culture with Float style, so "1.5" parses on any device locale and
        /// thousands separators are rejected.
        /// </summary>
        private static bool TryParse(string value, out double result)
        {
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }
    }
}
