/*
 * Shared base for load nodes that start the modules depending on feature state. Execute calls the
 * orchestrator with the feature provider synchronously and returns an already finished task, so
 * exceptions from the orchestrator are thrown directly from Execute.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Load.Extenders
{
    public abstract class ModulesExtenderBase : TaskResultNodeBase
    {
        protected readonly ModulesOrchestrator ModulesOrchestrator;
        protected readonly IFeatureProvider FeatureProvider;

        protected ModulesExtenderBase(ModulesOrchestrator modulesOrchestrator, IFeatureProvider featureProvider)
        {
            ModulesOrchestrator = modulesOrchestrator;
            FeatureProvider = featureProvider;
        }

        protected void StartModules()
        {
            ModulesOrchestrator.StartFeatureDependentModules(FeatureProvider);
        }

        public override Task Execute()
        {
            StartModules();
            return Task.FromResult(Task.CompletedTask);
        }        
    }
}
