/*
 * Sends a language id out as event data. Each Serialize call builds a new dictionary whose single
 * key, "LanguageId", matches the field name.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class LanguageData : IFastSerializable
    {
        public string LanguageId;

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "LanguageId", LanguageId},
            };
            return result;
        }
    }
}
