/*
 * Carries one flag, canCollectMfeSku, to and from a string-keyed dictionary under that same key.
 * Deserialize reads the key directly and casts it, so the data must contain it as a bool.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class UserBonusMfeSlotSkuCollected : IFastDeserializable, IFastSerializable
    {
        public bool canCollectMfeSku;

        public void Deserialize(IDictionary<string, object> data)
        {
            canCollectMfeSku = (bool)data["canCollectMfeSku"];
        }

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>
            {
                {"canCollectMfeSku", canCollectMfeSku},
            };
        }
    }
}
