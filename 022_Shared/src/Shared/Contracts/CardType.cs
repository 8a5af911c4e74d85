/*
 * Card type with a name and a rareness, written to an event-data dictionary under the keys its
 * Serialization attributes give.
 */
using Evtero.Utils;
using System;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{

    public class CardType : IFastSerializable
    {
        [Serialization("Type")]
        public string Type;

        [Serialization("Rareness")]
        public Int32 Rareness;

        /// <summary>
        /// Each call builds a fresh dictionary holding the current field values.
        /// </summary>
        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>
            {
                { "Type", Type },
                { "Rareness", Rareness }
            };
            return result;
        }
    }
}
