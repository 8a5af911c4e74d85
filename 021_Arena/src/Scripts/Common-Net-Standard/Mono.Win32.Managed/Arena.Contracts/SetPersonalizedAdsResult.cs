/*
 * Reads Successful by unboxing a bool from the key "Successful"; a null value or any other type
 * throws.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class SetPersonalizedAdsResult : IFastDeserializable
    {
        public bool Successful;

        public void Deserialize(IDictionary<string, object> data)
        {
            Successful = (bool)data["Successful"];
        }
    }
}
