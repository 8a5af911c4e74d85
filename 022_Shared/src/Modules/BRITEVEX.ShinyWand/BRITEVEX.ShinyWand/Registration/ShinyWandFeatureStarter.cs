/*
 * Ties ShinyWandBootstrapper and ShinyWandRootController into the orchestrator's restartable
 * starter base, for the ShinyWand game feature, under the name "ShinyWandModule".
 */
using System.Collections.Generic;
using Autofac;
using Evtero.Threading;
using BRITEVEX.ShinyWand.Controller;
using SM.Segmentation.API;
using BRITEVEX.Orchestrator.Registration;

namespace BRITEVEX.ShinyWand.Registration
{
    public class ShinyWandFeatureStarter : RestartableFeatureModuleStarterBase<ShinyWandBootstrapper, ShinyWandRootController>
    {
        public ShinyWandFeatureStarter(IModulesOrchestrator modulesOrchestrator, IThreadEnvironment threadEnvironment, ILifetimeScope parentScope)
            : base(modulesOrchestrator, threadEnvironment, parentScope)
        {
        }

        /// <summary>
        /// Returns a new one-element array on each read; only GameFeatureString.ShinyWand is
        /// listed.
        /// </summary>
        public override IEnumerable<GameFeatureString> FeaturesString => new[] { GameFeatureString.ShinyWand };

        protected override string FeatureName => "ShinyWandModule";
    }

}
