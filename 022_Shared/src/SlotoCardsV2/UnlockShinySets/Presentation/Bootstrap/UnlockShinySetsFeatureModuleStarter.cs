/*
 * Describes the module to the orchestrator: the feature strings it is tied to, its name, and how
 * its root UnlockShinySetsController is created.
 */
using System.Collections.Generic;
using Autofac;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;
using Evtero.Threading;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap
{
    public class UnlockShinySetsFeatureModuleStarter : FeatureModuleStarterBase
    {
        public UnlockShinySetsFeatureModuleStarter(IModulesOrchestrator modulesOrchestrator, IThreadEnvironment threadEnvironment)
            : base(modulesOrchestrator, threadEnvironment)
        {
        }

        /// <summary>
        /// No GameFeature values are listed; the module is identified only through FeaturesString.
        /// </summary>
        public override IEnumerable<GameFeature> Features => new List<GameFeature>();

        public override IEnumerable<GameFeatureString> FeaturesString
        {
            get { return new[] { GameFeatureString.SlotoCardsV2, GameFeatureString.UnlockShinySets }; }
        }

        protected override string FeatureName => "SlotoCardsV2.UnlockShinySets";

        /// <summary>
        /// The controller is created with a null lifetime scope and given the view context before
        /// Build.
        /// </summary>
        protected override ControllerBase BuildRootController(IControllerFactory controllerFactory, IViewContext viewContext) =>
            controllerFactory.CreateEx<UnlockShinySetsController>((ILifetimeScope)null).WithContext(viewContext).Build();
    }
}
