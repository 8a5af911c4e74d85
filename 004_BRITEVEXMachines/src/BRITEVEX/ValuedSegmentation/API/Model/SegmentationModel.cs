using System.Collections.Generic;

namespace BRITEVEX.ValuedSegmentation.API.Model
{
    // The valued segments the server gives the user for a set of features: each one's value is a JSON object (e.g. {"totalBet": 5000}).
    public class SegmentationModel
    {
        public static readonly SegmentationModel Empty = new SegmentationModel(new List<FeatureSegmentModel>());

        public IList<FeatureSegmentModel> FeatureSegmentation { get; }

        public SegmentationModel(IList<FeatureSegmentModel> featureSegmentation)
        {
            FeatureSegmentation = featureSegmentation ?? new List<FeatureSegmentModel>();
        }
    }
}
