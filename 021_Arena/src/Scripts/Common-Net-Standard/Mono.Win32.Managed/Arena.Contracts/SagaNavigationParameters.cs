/*
 * Converts navigation parameters to and from event data, using the same two keys in both
 * directions. As a result, a Serialize result passed to Deserialize restores both fields.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class SagaNavigationParameters : IFastDeserializable, IFastSerializable
    {
        public int NavigationType;
        public string ViewContextId;

        public void Deserialize(IDictionary<string, object> data)
        {
            // NavigationType is unboxed as int, so a value boxed as long or any other numeric type
            // throws.
            NavigationType = (int)data["NavigationType"];
            ViewContextId = (string)data["ViewContextId"];
        }

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "NavigationType", NavigationType},
                { "ViewContextId", ViewContextId},
            };
            return result;
        }
    }
}
