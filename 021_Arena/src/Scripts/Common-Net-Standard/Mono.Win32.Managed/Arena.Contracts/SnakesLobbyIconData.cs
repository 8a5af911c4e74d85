/*
 * Round-trips ExpirationTime through the key "ExpirationTime": Serialize boxes the long and
 * Deserialize unboxes it as a long, so a value written here reads back. A value boxed as int by
 * another writer would throw.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class SnakesLobbyIconData : IFastDeserializable, IFastSerializable
    {
        public long ExpirationTime;

        public void Deserialize(IDictionary<string, object> data)
        {
            ExpirationTime = (long)data["ExpirationTime"];
        }

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "ExpirationTime", ExpirationTime},
            };
            return result;
        }
    }
}
