/*
 * Module starter node with no behaviour of its own: Execute is inherited unchanged from
 * ModulesExtenderBase.
 */
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class ModulesStarterExtender : ModulesExtenderBase
    {
        public ModulesStarterExtender(ModulesOrchestrator modulesOrchestrator, IFeatureProvider featureProvider) : base(modulesOrchestrator, featureProvider) { }
    }
}
