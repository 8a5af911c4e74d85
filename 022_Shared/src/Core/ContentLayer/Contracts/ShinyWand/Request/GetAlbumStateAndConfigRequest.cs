/*
 * Event-bus payload asking for an album's state and config. Serialize and Deserialize use the same
 * keys, and Deserialize casts directly, so each value must be boxed as exactly int or bool.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.ShinyWand.Contracts
{
    public class GetAlbumStateAndConfigRequest : IFastDeserializable, IFastSerializable
    {
        public int AlbumId;
        public bool Force;

        public void Deserialize(IDictionary<string, object> data)
        {
            AlbumId = (int) data["AlbumId"];
            Force = (bool) data["Force"];
        }

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>()
            {
                {"AlbumId", AlbumId},
                {"Force", Force}
            };
        }
    }
}
