/*
 * Bonus settings keyed by the BonusType enum, each mapped to its bonus values.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.API.Bonus
{
    public class GetBonusSettingsResponse : Dictionary<BonusType, MegaBonusValuesResponse>
    {
        public GetBonusSettingsResponse()
        {
        }
    }
}
