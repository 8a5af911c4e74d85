/*
 * Declares the asynchronous bonus API: collecting one bonus by id, with the type defaulting to
 * Unknown and the frontend flag to false, batch collection by ids, fetching the user's bonuses,
 * and turning injected DTOs into UserBonus models.
 */
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.UserBonuses.API.Frontend.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses.API
{
    public interface IUserBonusApiProvider
    {
		Task<CollectUserBonusResponse> CollectBonus(string bonusId, BonusTypeId bonusType = BonusTypeId.Unknown, bool bonusNewFrontend = false);

        Task<CollectUserBonusResponse[]> BatchCollect(string[] bonusIds);

        Task<UserBonus[]> GetUserBonuses();

	    Task<UserBonus[]> ParseInjectedBonuses(UserBonusDto[] dtos);
    }
}
