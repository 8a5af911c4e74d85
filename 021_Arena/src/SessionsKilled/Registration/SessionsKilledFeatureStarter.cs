/*
 * Builds the sessions-killed controller when the module starts and registers it with the
 * orchestrator. The controller factory comes from the orchestrator's component context, and the
 * controller is bound to the root view context. Dispose removes that same controller instance.
 */
using System;
using Autofac;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Arena.SessionsKilled.Controller;
using BRITEVEX.Orchestrator.Registration;

namespace BRITEVEX.Arena.SessionsKilled.Registration
{
    public class SessionsKilledFeatureStarter : IModuleStartable, IDisposable
    {
        private readonly IModulesOrchestrator _modulesOrchestrator;
        private SessionsKilledController _sessionsKilledController;

        public SessionsKilledFeatureStarter(IModulesOrchestrator modulesOrchestrator)
        {
            _modulesOrchestrator = modulesOrchestrator;
        }
        public void Start()
        {
            var factory = _modulesOrchestrator.ComponentContext.Resolve<IControllerFactory>();
            // The root view context becomes the controller's own ViewContext, which ShowPopup
            // falls back to when the observable context cannot show.
            _sessionsKilledController = factory.CreateEx<SessionsKilledController>().WithContext(_modulesOrchestrator.RootViewContext).Build();
            _modulesOrchestrator.AddController(_sessionsKilledController);
        }

        public void Dispose()
        {
            _modulesOrchestrator.RemoveController(_sessionsKilledController);
        }
    }
}
