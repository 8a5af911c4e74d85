using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Shared.API.Model.Lobby
{
    public class GameFeatures : HashSet<GameFeature>
    {
        public GameFeatures(IEnumerable<FeatureDto> features) : base(features.Select(f=>(GameFeature) f.featureId))
        {
        }

        private GameFeatures(GameFeatures features) : base(features)
        {

        }

        // the features as a set of them (GetUpdatedFeaturesExtender: the session's features with those the server switched
        // on or off since)
        public GameFeatures(IEnumerable<GameFeature> features) : base(features)
        {
        }

        // the features the session has on (every feature of the set)
        public GameFeature[] GetActiveFeatures()
        {
            return this.ToArray();
        }

        public GameFeatures Clone()
        {
            return new GameFeatures(this);
        }
    }
}
