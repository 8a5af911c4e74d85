/*
 * Async lucky-spin calls: fetch values by unique id, collect one bonus by numeric id, and list the
 * user's bonuses.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.LuckySpin;

namespace BRITEVEX.Shared.API.Bonus
{
    public interface ILuckySpinBonusApi
    {
        Task<GetBonusValuesResponse> GetValues(string uniqueId);

        Task<CollectBonusResponse> CollectBonus(long bonusId);

        Task<List<UserBonus>> GetUserBonuses();
    }
}
