/*
 * Refreshes the session's user profile, real balance and level rewards from the server. Execute
 * starts the rewards request first, then awaits the user info and the rewards in that order. Each
 * result is applied to GameSession only when it is not its Empty fallback, so a failed fetch
 * leaves the session data it would have replaced unchanged.
 */
using BRITEVEX.Contracts.Balance;

using BRITEVEX.Shared.API.UserInfo.Level;
using BRITEVEX.Shared.Common.Model;

using System.Threading.Tasks;

namespace BRITEVEX.Shared.API.UserInfo.Commands
{
    public class UpdateUserInfoInSessionCommand
    {
        private readonly UserInfoService _userInfoService;
        private readonly GameSession _gameSession;
        private readonly IBalance _balance;

        public UpdateUserInfoInSessionCommand(UserInfoService userInfoService, GameSession gameSession, IBalance balance)
        {
            _userInfoService = userInfoService;
            _gameSession = gameSession;
            _balance = balance;
        }

        public async Task Execute()
        {
            // This is not awaited here, so the rewards request runs at the same time as the user
            // info request. It is awaited only after the user info has been applied.
            Task<UserLevelRewardsDto> getUserRewards = _userInfoService.GetUserLevelRewardsWithPossibleEmptyData();
            
            UserInfoModel userInfo = await _userInfoService.GetUserInfoWithPossibleEmptyData();
            if (userInfo != UserInfoModel.Empty)
            {
                _gameSession.SetUser(userInfo);
                _balance.SetRealBalance(userInfo.balance);
            }
            
            UserLevelRewardsDto userLevelRewards = await getUserRewards;
            if (userLevelRewards != UserLevelRewardsDto.Empty)
            {
                _gameSession.SetUserRewards(userLevelRewards);
            }
        }
    }
}
