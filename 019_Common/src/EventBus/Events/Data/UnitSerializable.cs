/*
 * Empty payload that turns into an empty dictionary and ignores any data given to Deserialize. It
 * serves as the response of requests that return nothing.
 */
using System.Collections.Generic;

namespace EventBus.Events.Data
{
    public class UnitSerializable : IFastSerializable, IFastDeserializable
    {
        /// <summary>
        /// A single shared instance, returned by every handler wrapped with
        /// SubscribeRequestWithoutResponse.
        /// </summary>
        public static readonly UnitSerializable Nothing = new UnitSerializable();

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>();
        }

        public void Deserialize(IDictionary<string, object> data)
        {
        }
    }
}
