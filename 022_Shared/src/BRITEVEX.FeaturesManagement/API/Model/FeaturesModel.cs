/*
 * Wraps a list of game features. The list is stored and exposed by reference, so changes made
 * through AllFeatures reach every holder, including users of the shared Empty instance.
 */
using System.Collections.Generic;

namespace BRITEVEX.FeaturesManagement.API.Model
{
    public class FeaturesModel
    {
        public static readonly FeaturesModel Empty = new FeaturesModel(new List<GameFeatureModel>());
        private readonly List<GameFeatureModel> _allFeatures;
        public List<GameFeatureModel> AllFeatures => _allFeatures;

        public FeaturesModel(List<GameFeatureModel> features)
        {
            _allFeatures = features;
        }
    }
}
