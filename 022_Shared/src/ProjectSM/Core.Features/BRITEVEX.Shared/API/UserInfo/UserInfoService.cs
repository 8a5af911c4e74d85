/*
 * Combines level and balance data from two server APIs into a UserInfoModel. It also offers
 * variants that return shared Empty instances instead of failing. GetUserInfo runs both requests
 * at once and lets any exception propagate. The WithPossibleEmptyData methods wrap each request
 * with ExecutionStrategies.ReturnOnRecoverableException, so a failure that the strategy catches
 * becomes the Empty sentinel, and callers check for it by reference. Combined models pass through
 * Remember, and fetched rewards pass through RememberRewards, before they are returned.
 */
using Core.Utils;
using SYDENOR.Common.Utils;

using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Shared.API.UserInfo;
using BRITEVEX.Shared.API.UserInfo.Commands;
using BRITEVEX.Shared.API.UserInfo.Level;
using BRITEVEX.Shared.API.UserInfo.UserScore;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Contracts.Balance;

using System.Threading.Tasks;

namespace BRITEVEX.Shared.API.UserInfo
{
    public class UserInfoModel
    {
        /// <summary>
        /// Returned when either the balance half or the level half is missing, and compared by
        /// reference by callers such as UpdateUserInfoInSessionCommand.
        /// </summary>
        public static readonly UserInfoModel Empty = new UserInfoModel();
        
        public double balance;
        public int level;
        public double experience;
        public double next_level_experience;
        public double prev_level_experience;
    }

    public partial class UserInfoService
    {
        private readonly LevelServiceApi _levelServiceApi;
        private readonly UserScoreServiceApi _userScoreServiceApi;
        private readonly ExecutionStrategies _executionStrategies;

        public UserInfoService(
            LevelServiceApi levelServiceApi,
            UserScoreServiceApi userScoreServiceApi,
            ExecutionStrategies executionStrategies)
        {
            _levelServiceApi = levelServiceApi;
            _userScoreServiceApi = userScoreServiceApi;
            _executionStrategies = executionStrategies;
        }

        public async Task<UserInfoModel> GetUserInfo()
        {
            var getUserLevelTask = GetUserLevelInfo();
            var getUserBalanceTask = GetUserBalance();
            // Both tasks are started before this await, so the two requests overlap. WhenAll
            // rethrows if either task fails, so the Result reads that follow never block.
            await Task.WhenAll(getUserBalanceTask, getUserLevelTask);
            
            // The level's currentLevelExperience is stored as prev_level_experience, while
            // nextLevelExperience maps to next_level_experience, which has the matching name.
            return Remember(new UserInfoModel
            {
                balance = getUserBalanceTask.Result.coins,
                level = getUserLevelTask.Result.userLevel,
                experience = getUserLevelTask.Result.userExperience,
                next_level_experience = getUserLevelTask.Result.nextLevelExperience,
                prev_level_experience = getUserLevelTask.Result.currentLevelExperience
            });
        }

        public async Task<UserInfoModel> GetUserInfoWithPossibleEmptyData()
        {
            var getUserLevelTask = GetUserLevelInfoWithPossibleEmptyData();
            var getUserBalanceTask = GetUserBalanceWithPossibleEmptyData();
            await Task.WhenAll(getUserBalanceTask, getUserLevelTask);

            // The model is all or nothing. For example, if the balance arrives but the level fetch
            // falls back to Empty, the whole result is Empty, and UpdateUserInfoInSessionCommand
            // then skips both SetUser and SetRealBalance.
            if (getUserBalanceTask.Result == UserBalanceInfoDto.Empty || getUserLevelTask.Result == UserLevelInfoDto.Empty)
            {
                return UserInfoModel.Empty;
            }

            return Remember(new UserInfoModel
            {
                balance = getUserBalanceTask.Result.coins,
                level = getUserLevelTask.Result.userLevel,
                experience = getUserLevelTask.Result.userExperience,
                next_level_experience = getUserLevelTask.Result.nextLevelExperience,
                prev_level_experience = getUserLevelTask.Result.currentLevelExperience
            });
        }

        /// <summary>
        /// The request is passed as a delegate so that the strategy added by With can run and guard
        /// it, and it yields UserBalanceInfoDto.Empty in place of a caught failure.
        /// </summary>
        public Task<UserBalanceInfoDto> GetUserBalanceWithPossibleEmptyData()
        {
            return Exec.AsyncBlock(() => _userScoreServiceApi.GetUserBalance())
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, UserBalanceInfoDto.Empty))
                .Build();
        }

        public Task<UserLevelRewardsDto> GetUserLevelRewardsWithPossibleEmptyData()
        {
            // RememberRewards receives the rewards task itself, not the awaited value, and its
            // result is what the strategy guards.
            return Exec.AsyncBlock(() => RememberRewards(_levelServiceApi.GetUserLevelRewards()))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, UserLevelRewardsDto.Empty))
                .Build();
        }

        private Task<UserLevelInfoDto> GetUserLevelInfoWithPossibleEmptyData()
        {
            return Exec.AsyncBlock(() => _levelServiceApi.GetUserLevelInfo())
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, UserLevelInfoDto.Empty))
                .Build();
        }

        /// <summary>
        /// This strict variant has no fallback, so a failed request surfaces as an exception from
        /// GetUserInfo's WhenAll.
        /// </summary>
        private Task<UserLevelInfoDto> GetUserLevelInfo()
        {
            return _levelServiceApi.GetUserLevelInfo();
        }

        private Task<UserBalanceInfoDto> GetUserBalance()
        {
            return _userScoreServiceApi.GetUserBalance();
        }
    }
}
