/*
 * Activation controller for the onboarding left panel. It reports the panel as enabled only when
 * the segment flag is on and the tutorial is available, and it creates the panel controller on the
 * given canvas.
 */
using System.Threading.Tasks;
using Autofac;
using EventBus;
using SYDENOR.Common.View.CanvasFactory;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.LeftSideBar;
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;
using BRITEVEX.Tutorial.Api.Command;

namespace BRITEVEX.Machines.OnBoarding.Controller
{
    public class OnBoardingSidePanelActivator : PanelActivationController
    {
        private readonly ICommandFactory _cmdFactory;
        
        public OnBoardingSidePanelActivator(ICanvasFactoryProvider factoryProvider, IEventBusSubscriber eventBusSubscriber, IFeatureProvider featureProvider, 
            ICommandFactory cmdFactory, ModulesOrchestrator orchestrator) : base(factoryProvider, eventBusSubscriber, featureProvider, orchestrator)
        {
            _cmdFactory = cmdFactory;
        }

        protected override void OnStart() { }

        protected override void OnStop() { }
        
        /// <summary>
        /// The tutorial-availability command runs only when the ONBOARDING_PANEL segment is
        /// enabled; otherwise the result is an already completed false.
        /// </summary>
        protected override Task<bool> IsEnabled()
        {
            return FeatureProvider.IsSegmentIdEnabled(GameFeature.ONBOARDING_PANEL)
                ? _cmdFactory.Get<IIsTutorialAvailableCommand>().Execute("OnBoardingProgress")
                : Task.FromResult(false);
        }

        protected override GameFeature Feature => GameFeature.ONBOARDING_PANEL;
        protected override LeftPanelType Type => LeftPanelType.ONBOARDING;

        /// <summary>
        /// Resolves the controller factory from the orchestrator's container and builds an
        /// OnBoardingPanelController bound to the request's view context and the left-panel canvas.
        /// </summary>
        protected override LeftPanelFeatureController CreatePanelController(Evtero.Scene.V3.ContainerNode leftPanelCanvas)
        {
            return Orchestrator.ComponentContext
                .Resolve<IControllerFactory>()
                .CreateEx<OnBoardingPanelController>()
                .WithContext(Request.ViewContext)
                .WithCanvas(leftPanelCanvas)
                .Build();
        }

    }
}
