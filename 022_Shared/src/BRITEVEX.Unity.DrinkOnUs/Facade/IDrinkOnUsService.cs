/*
 * Async contract that fetches a UserBonus given a design flag, plus a separate argument-less
 * collect call that returns its response.
 */
using System.Threading.Tasks;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.Shared.DrinksOnUs.Facade
{
    public interface IDrinkOnUsService
    {
        Task<UserBonus> FetchBonusInfo(bool newDesignEnabled);
        Task<CollectUserBonusResponse> Collect();
    }
}
