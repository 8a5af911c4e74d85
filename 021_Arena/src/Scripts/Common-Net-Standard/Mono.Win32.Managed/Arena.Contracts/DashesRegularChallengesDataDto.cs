/*
 * Fills Amount and Expiration by unboxing, so the stored values must be exactly a boxed int and a
 * boxed long. For example, an int stored under Expiration throws InvalidCastException.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class DashesRegularChallengesDataDto : IFastDeserializable
    {
        public int Amount;
        public long Expiration;

        public void Deserialize(IDictionary<string, object> data)
        {
            Amount = (int)data["Amount"];
            Expiration = (long)data["Expiration"];
        }
    }
}
