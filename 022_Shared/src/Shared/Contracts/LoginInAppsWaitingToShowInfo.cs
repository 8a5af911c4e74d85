/*
 * Holds one Amount count and converts it to and from an event-data dictionary under the key
 * "Amount".
 */
using Evtero.Utils;
using System;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{

    public class LoginInAppsWaitingToShowInfo : IFastDeserializable, IFastSerializable
    {

        [Serialization("Amount")]
        public Int32 Amount;

        public void Deserialize(IDictionary<string, object> data)
        {
            // Serialize writes a boxed Int32, so its own output passes this cast. A missing key or
            // any other numeric type throws.
            Amount = (Int32)data["Amount"];
        }

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>
            {
                { "Amount", Amount }
            };
            return result;
        }
    }
}
