/*
 * Registers the Tournamania feature with the module orchestrator under the name "Tournamania".
 * When the feature starts, it builds a TournamaniaPanelActivationController through the controller
 * factory as its root controller.
 */
using System.Collections.Generic;
using Autofac;
using Evtero.Threading;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;

namespace BRITEVEX.Machines.Tournamania
{
    public class TournamaniaMachinesModuleStarter : FeatureModuleStarterBase
    {
        public TournamaniaMachinesModuleStarter(IModulesOrchestrator modulesOrchestrator, IThreadEnvironment threadEnvironment) : base(modulesOrchestrator, threadEnvironment)
        {
        }

        /// <summary>
        /// The array has one entry, so this starter covers only GameFeature.Tournamania.
        /// </summary>
        public override IEnumerable<GameFeature> Features
        {
            get
            {
                return new[]
                {
                    GameFeature.Tournamania,
                };
            }
        }

        protected override string FeatureName
        {
            get
            {
                return "Tournamania";
            }
        }

        protected override ControllerBase BuildRootController(IControllerFactory controllerFactory, IViewContext viewContext)
        {
            return controllerFactory.CreateEx<TournamaniaPanelActivationController>().Build();
        }
    }
}
