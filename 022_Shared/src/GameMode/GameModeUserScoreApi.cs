/*
 * Returns a fixed balance of 1e12 coins with no network call, as an already completed task.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.UserScore.Api;
using BRITEVEX.Shared.UserScore.Api.Dto;

namespace BRITEVEX.Shared.GameMode
{
    public class GameModeUserScoreApi : IUserScoreApi
    {
        public Task<UserBalanceInfoDto> GetUserBalance()
        {
            return Task.FromResult(new UserBalanceInfoDto { coins = 1e12 });
        }
    }
}
