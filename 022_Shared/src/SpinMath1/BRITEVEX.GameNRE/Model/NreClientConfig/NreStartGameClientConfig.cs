/*
 * Read-only map of client config groups by string key; JSON goes through
 * NreStartGameClientConfigConverter, and the constructor stores the given dictionary without
 * copying it.
 */
using Newtonsoft.Json;
using BRITEVEX.GameNRE.Model.Converters;
using System.Collections.Generic;

namespace BRITEVEX.GameNRE.Model.NreClientConfig
{
    [JsonConverter(typeof(NreStartGameClientConfigConverter))]
    public class NreStartGameClientConfig
    {
        public readonly IReadOnlyDictionary<string, object> Groups;

        public NreStartGameClientConfig(IReadOnlyDictionary<string, object> groups)
        {
            Groups = groups;
        }
    }
}
