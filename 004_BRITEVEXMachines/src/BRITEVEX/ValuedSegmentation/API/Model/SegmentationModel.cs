/*
 * Holds a list of feature segments. A null list becomes an empty one, and Empty is a shared
 * instance with no segments.
 */
using System.Collections.Generic;

namespace BRITEVEX.ValuedSegmentation.API.Model
{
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
