/*
 * Async API that returns the combined time bonuses info.
 */
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models.TimeBonuses;

namespace BRITEVEX.Bonuses.API.Contracts
{
    public interface ITimeBonusesApi
    {
        Task<TimeBonusesInfoResponse> GetTimeBonusesInfo();
    }
}
