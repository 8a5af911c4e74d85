using System.Linq;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model
{
    // The state the server keeps of one feature of the machine (RESPIN, GAME_FIELDS_FEATURE, PROGRESSIVE_FEATURE ...)
    // as the response carries it: the first of that type (and id), null when the response has none.
    public static class SpinResponseExFeatureStates
    {
        public static NreFeatureState GetFeatureState(this SpinResponseEx response, string featureType)
        {
            return response.FeatureStates == null
                ? null
                : response.FeatureStates.FirstOrDefault(state => state != null && state.FeatureType == featureType);
        }

        // The older form by the feature's id alone (JackpotIndicationDataBuilderOld: a progressive jackpot's state): the first
        // state of that id, of whatever type.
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
