/*
 * Module update node that adds nothing to ModulesExtenderBase; its Execute starts
 * feature-dependent modules the same way.
 */
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Load.Extenders
{    
    public class ModulesUpdateExtender : ModulesExtenderBase
    {
        public ModulesUpdateExtender(ModulesOrchestrator modulesOrchestrator, IFeatureProvider featureProvider) : base(modulesOrchestrator, featureProvider) { }
    }
}
