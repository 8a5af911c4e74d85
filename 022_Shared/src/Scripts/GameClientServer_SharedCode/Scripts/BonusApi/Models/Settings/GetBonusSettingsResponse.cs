/*
 * String-keyed dictionary whose values wrap a MegaBonusValuesResponse under result; ServiceMessage
 * is always null.
 */
using System.Collections.Generic;
using SYDENOR.Common.Dal.Model;
using BRITEVEX.Bonuses.API.Models.MegaBonus;

namespace BRITEVEX.Bonuses.API.Models.Settings
{
    public class GetBonusSettingsDto : Dictionary<string, MegaBonusValuesInfo>, IPlainResponse
    {
        public ServiceMessage ServiceMessage => null;
    }

    public class MegaBonusValuesInfo
    {
        public MegaBonusValuesResponse result;
    }
}
