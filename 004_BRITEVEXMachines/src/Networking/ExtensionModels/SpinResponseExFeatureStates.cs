/*
 * Extension lookups of a feature state in a spin response, matched by feature type, by feature id,
 * or by both. Each returns the first matching non-null state, or null when the response has no
 * states or none match.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model
{
    public static class SpinResponseExFeatureStates
    {
        public static NreFeatureState GetFeatureState(this SpinResponseEx response, string featureType)
        {
            // Only the state list is checked for null, so the response itself must not be null;
            // feature types are compared with ordinal string equality.
            return response.FeatureStates == null
                ? null
                : response.FeatureStates.FirstOrDefault(state => state != null && state.FeatureType == featureType);
        }

        public static NreFeatureState GetFeatureState(this SpinResponseEx response, int featureId)
        {
            return response.FeatureStates == null
                ? null
                : response.FeatureStates.FirstOrDefault(state => state != null && state.FeatureId == featureId);
        }

        public static NreFeatureState GetFeatureState(this SpinResponseEx response, string featureType, int featureId)
        {
            return response.FeatureStates == null
                ? null
                : response.FeatureStates.FirstOrDefault(state => state != null && state.FeatureType == featureType && state.FeatureId == featureId);
        }
    }
}
