/*
 * Wraps a slot id and writes it to a new event-data dictionary under the key "SlotId", matching
 * its Serialization attribute.
 */
using Evtero.Utils;
using System;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{

    public class SlotResourceSelectorArg : IFastSerializable
    {
        [Serialization("SlotId")]
        public Int32 SlotId;

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>
            {
                { "SlotId", SlotId }
            };
            return result;
        }
    }
}
