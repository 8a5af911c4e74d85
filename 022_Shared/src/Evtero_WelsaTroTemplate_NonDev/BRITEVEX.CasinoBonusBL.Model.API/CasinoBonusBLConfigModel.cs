/*
 * Holds the rule list received for the bonus; SetCasinoBonusConfig stores the given list
 * reference, not a copy.
 */
using System.Collections.Generic;

namespace BRITEVEX.CasinoBonusBL.Model.API
{
    using BRITEVEX.CasinoBonusBL.API.Model;

    public class CasinoBonusBLConfigModel
    {
        public List<CasinoBonusBLRuleDtoModel> RuleList;

        public void SetCasinoBonusConfig(List<CasinoBonusBLRuleDtoModel> data)
        {
            RuleList = data;
        }
    }
}
