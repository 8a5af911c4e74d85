/*
 * Reads Amount and Status as ints and Expiration as a double. Expiration must arrive as a boxed
 * double, because a boxed long or int there throws InvalidCastException.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class ShinyWandUserState : IFastDeserializable
    {
        public int Amount;
        public double Expiration;
        public int Status;

        public void Deserialize(IDictionary<string, object> data)
        {
            Amount = (int)data["Amount"];
            Expiration = (double)data["Expiration"];
            Status = (int)data["Status"];
        }
    }
}
