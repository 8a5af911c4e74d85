/*
 * Purchase request in an optional currency, holding a currency id, a cost and a view context id,
 * and convertible to and from an event-data dictionary.
 */
using Evtero.Utils;
using System;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{

    public class PurchaseForOptionalCurrencyDto : IFastDeserializable, IFastSerializable
    {

        [Serialization("currencyId")]
        public Int32 currencyId;

        [Serialization("cost")]
        public double cost;

        [Serialization("viewContextId")]
        public string viewContextId;

        /// <summary>
        /// Reads exactly the keys that Serialize writes, with the same boxed types (Int32, double,
        /// string), so a serialized instance round-trips. A cost boxed as float or int fails the
        /// cast.
        /// </summary>
        public void Deserialize(IDictionary<string, object> data)
        {
            currencyId = (Int32)data["currencyId"];
            cost = (double)data["cost"];
            viewContextId = (string)data["viewContextId"];
        }

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>
            {
                { "currencyId", currencyId },
                { "cost", cost },
                { "viewContextId", viewContextId }
            };
            return result;
        }
    }
}
