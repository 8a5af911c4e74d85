/*
 * Event-bus form of the wand user state. Expiration is carried as a double and Status as an int.
 * Deserialize casts each key directly, so the boxed types must match exactly.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.ShinyWand.Contracts
{
    public class ShinyWandUserState: IFastDeserializable, IFastSerializable
    {
        public int Amount;
        public double Expiration;
        public int Status;

        public void Deserialize(IDictionary<string, object> data)
        {
            Amount = (int) data["Amount"];
            Expiration = (double) data["Expiration"];
            Status = (int) data["Status"];
        }

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>()
            {
                {"Amount", Amount},
                {"Expiration", Expiration},
                {"Status", Status}
            };
        }
    }
}
