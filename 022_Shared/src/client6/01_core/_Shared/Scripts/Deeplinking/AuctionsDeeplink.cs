/*
 * Deeplink built for open=auctions_preview that can also flatten its parameters into a dictionary
 * of plain keys and object values for serialization.
 */
using System.Collections.Generic;
using SYDENOR.Common.Utils;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Deeplinking
{
    public class AuctionsDeeplink : DeeplinkBase, IFastSerializable
    {
        public AuctionsDeeplink(Dictionary<string, string> parameters) : 
            base(parameters)
        {
        }

        public IDictionary<string, object> Serialize()
        {
            var serialized = new Dictionary<string, object>();
            // Each parameter becomes an entry with the same key and its string value stored as an
            // object.
            Parameters.Each(parameter => serialized[parameter.Key] = parameter.Value);
            return serialized;
        }
    }
}
