/*
 * Registers the onboarding controllers and a feature starter. The starter is exposed only as
 * IFeatureModuleStartable. It reports the OnBoarding game feature and builds
 * OnBoardingSidePanelActivator as its root controller through the controller factory.
 * FeatureModuleStarterBase handles the rest of the start-up using the orchestrator and thread
 * environment.
 */
using Autofac;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.OnBoarding.Controller;
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.CompositionModules
{
	public class OnBoardingModule : IModuleBootstrapper
	{

		#region Public methods

		public void Register(ContainerBuilder builder)
		{
			builder.RegisterType<OnBoardingPanelController>().ExternallyOwned();
			builder.RegisterType<OnBoardingSidePanelActivator>().ExternallyOwned();
			builder.RegisterType<OnBoardingModuleStarter>().As<IFeatureModuleStartable>();
		}

		#endregion

	}

	public class OnBoardingModuleStarter : FeatureModuleStarterBase
	{
		public OnBoardingModuleStarter(IModulesOrchestrator modulesOrchestrator, Evtero.Threading.IThreadEnvironment threadEnvironment)
			: base(modulesOrchestrator, threadEnvironment)
		{
		}

		/// <summary>
		/// Returns a new one-element array on each read.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<GameFeature> Features => new[] { GameFeature.OnBoarding };

		protected override string FeatureName => "OnBoarding";

		protected override ControllerBase BuildRootController(IControllerFactory controllerFactory, IViewContext viewContext)
		{
			// viewContext is not used here. The side-panel activator, built by the factory,
			// becomes the root controller.
			return controllerFactory.CreateEx<OnBoardingSidePanelActivator>().Build();
		}
	}
}
