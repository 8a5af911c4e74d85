using Newtonsoft.Json.Linq;

namespace BRITEVEX.ValuedSegmentation.API.Model
{
    // One feature's valued segment: the feature's id and its value as the server wrote it (a JSON object).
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
