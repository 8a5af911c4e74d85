/*
 * Event-bus payload naming the child context id of the opened gallery. It is written and read
 * under one key.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.ShinyWand.Contracts
{
    public class GalleryOpenedData : IFastDeserializable, IFastSerializable
    {
        public string ChildContextId;

        public void Deserialize(IDictionary<string, object> data)
        {
            ChildContextId = (string) data["ChildContextId"];
        }

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>()
            {
                {"ChildContextId", ChildContextId}
            };
        }
    }
}
