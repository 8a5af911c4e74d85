/*
 * Serializes ViewContextId into a new single-entry dictionary under the key "ViewContextId". A
 * null id is written as a null value rather than left out.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class OpenInfoData : IFastSerializable
    {
        public string ViewContextId;

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "ViewContextId", ViewContextId},
            };
            return result;
        }
    }
}
