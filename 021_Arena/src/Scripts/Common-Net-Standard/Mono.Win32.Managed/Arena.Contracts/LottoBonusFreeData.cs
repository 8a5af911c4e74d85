/*
 * Serializes the IsRestore flag into a fresh one-entry dictionary under the key "IsRestore". The
 * bool is boxed, so readers must unbox it as bool.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class LottoBonusFreeData : IFastSerializable
    {
        public bool IsRestore;

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "IsRestore", IsRestore},
            };
            return result;
        }
    }
}
