/*
 * Event-bus payload for opening the wand view for an album and set. It carries the calling view
 * context id. Deserialize reads the same three keys that Serialize writes, using direct casts.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.ShinyWand.Contracts
{
    public class OpenShinyWandRequest : IFastDeserializable, IFastSerializable
    {
        public string ViewContextId;
        public int AlbumId;
        public int SetId;

        public void Deserialize(IDictionary<string, object> data)
        {
            ViewContextId = (string) data["ViewContextId"];
            AlbumId = (int) data["AlbumId"];
            SetId = (int) data["SetId"];
        }

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>()
            {
                {"ViewContextId", ViewContextId},
                {"AlbumId", AlbumId},
                {"SetId", SetId}
            };
        }
    }
}
