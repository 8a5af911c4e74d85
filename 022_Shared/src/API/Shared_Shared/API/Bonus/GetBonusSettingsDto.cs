/*
 * Deserialization shape for bonus settings: a dictionary from string keys to wrappers that each
 * carry one MegaBonusValuesResponse in result, with ServiceMessage fixed to null.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.Shared.API.Bonus
{
    public class GetBonusSettingsDto : Dictionary<string, MegaBonusValuesInfo>, SYDENOR.Common.Dal.Model.IPlainResponse
    {
        /// <summary>
        /// There is no server message in answer.
        /// </summary>
        public SYDENOR.Common.Dal.Model.ServiceMessage ServiceMessage
        {
            get { return null; }
        }
    }

    public class MegaBonusValuesInfo
    {
        public MegaBonusValuesResponse result;
    }
}
