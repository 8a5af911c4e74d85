/*
 * Returns fixed, in-memory bonus settings without any server call, so callers of IBonusSettingsApi
 * get an already completed task holding a single MegaBonus entry, and report the Legacy service
 * type.
 */
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.MegaBonus;
using BRITEVEX.Bonuses.API.Models.Settings;

namespace BRITEVEX.Bonuses.API
{
    public class FakeBonusSettingsApi : IBonusSettingsApi, IBonusService
    {
        /// <summary>
        /// bonusTypes is not read; the result holds only the MegaBonus key, so indexing it with any
        /// other type throws KeyNotFoundException.
        /// </summary>
        public Task<GetBonusSettingsResponse> GetBonusSettings(params BonusTypeId[] bonusTypes)
        {
            // Fixed values: eleven multipliers from 7 to 200, paired except the last, and
            // superBallIndex 4.
            var result = new GetBonusSettingsResponse
            {
                [BonusTypeId.MegaBonus] = new MegaBonusValuesResponse
                {
                    multipliers = new System.Collections.Generic.List<double>
                    {
                        7, 7, 10, 10, 15, 15,
                        25, 25, 50, 50, 200
                    },
                    superBallIndex = 4
                }
            };
            return Task.FromResult(result);
        }

        public BonusesServiceType ServiceType => BonusesServiceType.Legacy;
    }
}
