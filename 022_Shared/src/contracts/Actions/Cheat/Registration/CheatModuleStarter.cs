/*
 * Starts the cheat feature under the modules orchestrator. It declares the CheatPanel game feature
 * and the name "CheatModule". When the base class asks for a root controller, it builds a
 * CheatController from the controller factory, attached to the given view context.
 */
using Autofac;
using Evtero.Threading;
using System.Collections.Generic;

namespace BRITEVEX.Cheat.Registration
{
    using Controller;
    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.UI;
    using Orchestrator;
    using Orchestrator.Registration;
    using AutofacExtensions.Factories;
    using SM.Segmentation.API;
    public class CheatModuleStarter : FeatureModuleStarterBase
    {
        public CheatModuleStarter(
            IModulesOrchestrator modulesOrchestrator,
            IThreadEnvironment threadEnvironment) :
            base(modulesOrchestrator, threadEnvironment)
        {
        }

        /// <summary>
        /// Each read of this property creates a new one-element array.
        /// </summary>
        public override IEnumerable<GameFeature> Features => new[] { GameFeature.CheatPanel };

        protected override string FeatureName => "CheatModule";

        protected override ControllerBase BuildRootController(IControllerFactory controllerFactory, IViewContext viewContext)
        {
            return controllerFactory
                .CreateEx<CheatController>()
                .WithContext(viewContext)
                .Build();
        }
    }
}
