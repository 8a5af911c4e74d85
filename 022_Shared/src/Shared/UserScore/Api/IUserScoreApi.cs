/*
 * Contract for asynchronously fetching the user's coin balance DTO.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.UserScore.Api.Dto;

namespace BRITEVEX.Shared.UserScore.Api
{
    public interface IUserScoreApi
    {
        Task<UserBalanceInfoDto> GetUserBalance();
    }
}
