/*
 * Wraps the set configs returned for a sets config request, stored as given.
 */
using BRITEVEX.SlotoCardsV2.Common.Model.Config;

namespace BRITEVEX.SlotoCardsV2.API.GetSetsConfig
{
    public class GetSetsConfigResult
    {
        public GetSetsConfigResult(SetConfig[] setsConfigs)
        {
            SetsConfigs = setsConfigs;
        }

        public SetConfig[] SetsConfigs { get; }
    }
}
