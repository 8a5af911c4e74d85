/*
 * Maps each BonusTypeId to its MegaBonusValuesResponse settings and adds no members of its own.
 */
using System.Collections.Generic;
using SYDENOR.Common.Dal.Model;
using BRITEVEX.Bonuses.API.Models.MegaBonus;

namespace BRITEVEX.Bonuses.API.Models.Settings
{
    public class GetBonusSettingsResponse : Dictionary<BonusTypeId, MegaBonusValuesResponse>
    {
    }
}
