/*
 * Purchase outcome as two flags, Cancelled and Accepted, converted to and from an event-data
 * dictionary under those names.
 */
using Evtero.Utils;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{
    public class PurchaseForOptionalCurrencyResult : IFastDeserializable, IFastSerializable
    {

        [Serialization("Cancelled")]
        public bool Cancelled;

        [Serialization("Accepted")]
        public bool Accepted;

        /// <summary>
        /// Both keys must be present and hold boxed bool values. The two flags are read
        /// independently, so nothing here stops both from being true.
        /// </summary>
        public void Deserialize(IDictionary<string, object> data)
        {
            Cancelled = (bool)data["Cancelled"];
            Accepted = (bool)data["Accepted"];
        }

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>
            {
                { "Cancelled", Cancelled },
                { "Accepted", Accepted }
            };
            return result;
        }
    }
}
