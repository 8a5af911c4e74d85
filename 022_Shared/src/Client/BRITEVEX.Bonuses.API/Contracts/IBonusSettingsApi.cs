/*
 * Fetches bonus settings for any number of bonus types passed as params, on a typed bonus service.
 */
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.Settings;

namespace BRITEVEX.Bonuses.API.Contracts
{
    public interface IBonusSettingsApi : IBonusService
    {
        Task<GetBonusSettingsResponse> GetBonusSettings(params BonusTypeId[] bonusTypes);
    }
}
