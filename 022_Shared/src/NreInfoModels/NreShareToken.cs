/*
 * Pairs a sharing event with an evidence token; JSON reading and writing go through
 * NreSharedTokenConverter.
 */
using Newtonsoft.Json;
using BRITEVEX.GameNRE.Model.Converters;
using BRITEVEX.Sharing.API.Model;

namespace BRITEVEX.GameNRE.Model
{
    [JsonConverter(typeof(NreSharedTokenConverter))]
    public class NreShareToken
    {
        public SharingEvent eventName;
        public string evidenceToken;
    }
}
