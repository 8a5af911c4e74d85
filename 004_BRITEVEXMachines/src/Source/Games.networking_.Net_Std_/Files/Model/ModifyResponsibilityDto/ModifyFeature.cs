/*
 * Holds feature triggers that ResponseModifier appends to a response, and feature states that
 * replace the response's states wholesale; both arrays are kept by reference.
 */
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model
{
    public class ModifyFeature
    {
        public readonly NreFeaturesTrigger[] FeatureTriggers;

        public readonly NreFeatureState[] FeatureStates;

        public ModifyFeature(NreFeaturesTrigger[] nreFeatureTriggers, NreFeatureState[] nreFeatureStates)
        {
            this.FeatureTriggers = nreFeatureTriggers;
            this.FeatureStates = nreFeatureStates;
        }       
    }
}
