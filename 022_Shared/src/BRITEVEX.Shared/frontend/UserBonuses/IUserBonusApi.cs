/*
 * Calls to the bonus frontend: collect one bonus, list the user's bonuses, or collect several
 * bonuses in one request.
 */
using System.Threading.Tasks;
using BRITEVEX.UserBonuses.API.Frontend.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses.API.Frontend
{
    public interface IUserBonusApi
    {
        Task<CollectUserBonusResponseDto> CollectBonus(string bonusId);
        Task<UserBonusDto[]> GetUserBonuses();
        Task<BatchCollectUserBonusResponseDto> BatchCollect(string[] bonusId);
    }
}
