/*
 * Wraps a game id and writes it to a new event-data dictionary as a boxed Int32 under the key
 * "gameId".
 */
using Evtero.Utils;
using System;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{
    public class SlotGameInfoDto : IFastSerializable
    {
        [Serialization("gameId")]
        public Int32 gameId;

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>
            {
                { "gameId", gameId }
            };
            return result;
        }
    }
}
