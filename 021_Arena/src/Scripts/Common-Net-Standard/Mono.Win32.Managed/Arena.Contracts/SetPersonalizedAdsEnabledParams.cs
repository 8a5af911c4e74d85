/*
 * Serializes the personalized-ads choice as a boxed bool under the key "IsPersonalAdsEnabled",
 * matching the field name. Each call builds a new dictionary.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class SetPersonalizedAdsEnabledParams : IFastSerializable
    {
        public bool IsPersonalAdsEnabled;

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "IsPersonalAdsEnabled", IsPersonalAdsEnabled},
            };
            return result;
        }
    }
}
