/*
 * Provides lazy LINQ filters over feature states by type, by id or by both, plus a lookup of
 * states that other states list as related. No method copies or sorts its input. Each result is
 * evaluated again every time it is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model
{
    public static class NreFeatureStatesExtensions
    {
        public static IEnumerable<NreFeatureState> ByFeatureType(this IEnumerable<NreFeatureState> featureStates,
            string featureType)
        {
            return featureStates.Where(a => a.FeatureType == featureType);
        }

        public static IEnumerable<NreFeatureState> ByFeatureId(this IEnumerable<NreFeatureState> featureStates,
            int featureId)
        {
            return featureStates.Where(a => a.FeatureId == featureId);
        }

        public static IEnumerable<NreFeatureState> ByFeature(this IEnumerable<NreFeatureState> featureStates,
            string featureType, int featureId)
        {
            // Both type and id must match; type comparison is ordinal string equality.
            return featureStates.Where(a => a.FeatureType == featureType && a.FeatureId == featureId);
        }

        public static IEnumerable<NreFeatureState> GetFeatureStatesByRelated(this IEnumerable<NreFeatureState> allFeatureStates, IEnumerable<NreFeatureState> neededFeatures)
        {
            // Keeps each state whose id and type both equal some RelatedFeatures entry of any
            // needed state. For example, if a needed state lists type "X" with id 2, a state with
            // FeatureType "X" and FeatureId 2 is kept. neededFeatures is enumerated again for
            // every candidate, so passing a materialized collection avoids repeated work.
            return allFeatureStates.Where(state => neededFeatures.Any(featureState => featureState.RelatedFeatures.Any(feature => feature.featureId.Equals(state.FeatureId) && feature.featureType.Equals(state.FeatureType))));
        }
    }
}
