/*
 * A set of game features built from DTO feature ids or from enum values, so duplicates collapse
 * into one entry. Clone copies the elements into a new, independent set.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Shared.API.Model.Lobby
{
    public class GameFeatures : HashSet<GameFeature>
    {
        /// <summary>
        /// The int-to-enum cast does not check the value, so an id with no named GameFeature still
        /// enters the set.
        /// </summary>
        public GameFeatures(IEnumerable<FeatureDto> features) : base(features.Select(f=>(GameFeature) f.featureId))
        {
        }

        private GameFeatures(GameFeatures features) : base(features)
        {

        }

        public GameFeatures(IEnumerable<GameFeature> features) : base(features)
        {
        }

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
