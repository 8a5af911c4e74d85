/*
 * Sends the integer Deeplink value under the key "Deeplink", in a new dictionary built on each
 * Serialize call.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class OpenDashesArenaDto : IFastSerializable
    {
        public int Deeplink;

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "Deeplink", Deeplink},
            };
            return result;
        }
    }
}
