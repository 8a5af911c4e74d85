/*
 * Runs the trivia entry flow. It checks pending deeplinks for a trivia link; if one is found, it
 * loads trivia dependencies, adds a feature offer child controller and processes the trivia
 * deeplink. The controller's result says whether a trivia deeplink was found, not whether
 * processing succeeded.
 */
using System;

using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;

using BRITEVEX.Arena.Arena.Deeplink.Commands;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.FeatureOffer.Controller;

using XLog;

namespace BRITEVEX.Arena.Init.Trivia
{
    public class TriviaFlowController : ControllerWithResultBase<bool>
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(TriviaFlowController));
        
        private readonly ITriviaFlowDependenciesLoader _triviaFlowDependenciesLoader;
        private readonly ICommandFactory _commandFactory;
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        
        public TriviaFlowController(
            IControllerFactory controllerFactory,
            IOverlayFactory overlayFactory,
            ITriviaFlowDependenciesLoader triviaFlowDependenciesLoader,
            ICommandFactory commandFactory)
        {
            _triviaFlowDependenciesLoader = triviaFlowDependenciesLoader;
            _commandFactory = commandFactory;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
        }

        protected override void OnInitialize()
        {
            // do nothing
        }

        protected override async void OnStart()
        {
            // OnStart returns at the first await and the rest continues later, so each step
            // rechecks IsControllerAlive before going on.
            bool hasTriviaDeeplink = await _commandFactory.Get<CheckForTriviaDeeplinkCommand>().Check();
            if (IsControllerAlive && hasTriviaDeeplink)
            {
                // StopToken ties the load to the controller's lifetime. A false result skips both
                // the offer controller and deeplink processing.
                bool dependenciesLoadingSuccess = await _triviaFlowDependenciesLoader.Load(StopToken);
                if (IsControllerAlive && dependenciesLoadingSuccess)
                {
                    // The feature offer child is created with null arguments and default tokens
                    // and added before the deeplink command runs, which receives this controller.
                    this.CreateAndAddController<FeatureOfferController, bool>(_controllerFactory, _overlayFactory, null, null, ViewContext.CreateChild(default(System.Threading.CancellationToken)), default(System.Threading.CancellationToken));
                    await _commandFactory.Get<ProcessTriviaDeeplinkCommand>().Execute(this);
                }
            }

            // Complete runs even if the controller died or loading failed. Example: a trivia link
            // is present but the load fails, and the result is still true.
            Complete(hasTriviaDeeplink);
        }

        protected override void OnStop()
        {
            // do nothing
        }

        protected override void OnDispose()
        {
            // do nothing
        }
    }
}
