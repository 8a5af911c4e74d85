/*
 * Contract for fetching time bonus info asynchronously as a TimeBonusesInfoModel.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.UserBonuses.TimeBonuses.Model;

namespace BRITEVEX.Shared.UserBonuses.TimeBonuses.Service
{
    public interface ITimeBonusesService
    {
        Task<TimeBonusesInfoModel> GetTimeBonusesInfo();
    }
}
