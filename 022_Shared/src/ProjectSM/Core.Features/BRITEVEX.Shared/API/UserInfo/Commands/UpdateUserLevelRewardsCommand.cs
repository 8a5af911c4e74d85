/*
 * Fetches the user's next-level reward data and stores it in GameSession. When UserInfoService
 * returns the UserLevelRewardsDto.Empty fallback, the reference check skips the update and the
 * session keeps its previous rewards.
 */
using BRITEVEX.Shared.API.UserInfo.Level;
using BRITEVEX.Shared.Common.Model;

using System.Threading.Tasks;

namespace BRITEVEX.Shared.API.UserInfo.Commands
{
    public class UpdateUserLevelRewardsCommand
    {
        private readonly UserInfoService _userInfoService;
        private readonly GameSession _gameSession;

        public UpdateUserLevelRewardsCommand(UserInfoService userInfoService, GameSession gameSession)
        {
            _userInfoService = userInfoService;
            _gameSession = gameSession;
        }

        public async Task Execute()
        {
            UserLevelRewardsDto userLevelRewards = await _userInfoService.GetUserLevelRewardsWithPossibleEmptyData();
            if (userLevelRewards != UserLevelRewardsDto.Empty)
            {
                _gameSession.SetUserRewards(userLevelRewards);
            }
        }
    }
}
