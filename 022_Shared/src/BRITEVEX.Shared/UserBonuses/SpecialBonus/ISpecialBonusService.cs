/*
 * Asynchronous special bonus operations: reading the bonus info and collecting it, both wrapped in
 * SpecialBonusResponseModel, plus fetching the settings model.
 */
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models.SpecialBonus;
using BRITEVEX.Shared.UserBonuses.SpecialBonus.Model;

namespace BRITEVEX.Shared.UserBonuses.SpecialBonus
{
    public interface ISpecialBonusService
    {
        Task<SpecialBonusResponseModel<SpecialBonusInfo>> GetSpecialBonus();
        Task<SpecialBonusResponseModel<CollectSpecialBonusResponse>> CollectSpecialBonus();
        Task<SpecialBonusSettingsModel> GetSettings();
    }
}
