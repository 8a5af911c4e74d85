/*
 * State of one feature: its id, type, related features and name-value pairs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRITEVEX.GameNRE.Model
{
    public class NreFeatureState
    {
        public int FeatureId;
        public string FeatureType;
        public NreRelatedFeature[] RelatedFeatures;
        public NreNameValueItem[] Values;
    }
}
