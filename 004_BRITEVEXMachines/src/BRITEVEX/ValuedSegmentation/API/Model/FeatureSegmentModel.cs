/*
 * Immutable pair of a feature name and its raw JSON value.
 */
using Newtonsoft.Json.Linq;

namespace BRITEVEX.ValuedSegmentation.API.Model
{
    public class FeatureSegmentModel
    {
        public string Name { get; }
        public JToken Value { get; }

        public FeatureSegmentModel(string name, JToken value)
        {
            Name = name;
            Value = value;
        }
    }
}
