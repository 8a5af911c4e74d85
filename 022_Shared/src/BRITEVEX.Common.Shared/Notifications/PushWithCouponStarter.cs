/*
 * Startable module that creates the push-with-coupon controller when the orchestrator starts
 * modules and removes it again on disposal. Start resolves the ControllerFactory from the
 * orchestrator's component context, builds the controller against the root view context and
 * registers it with the orchestrator. Dispose removes the controller that Start stored, so it
 * expects Start to have run.
 */
using System;
using Autofac;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.Shared.Notifications.Controller;

namespace BRITEVEX.Shared.Notifications
{
    public class PushWithCouponStarter : IModuleStartable, IDisposable
    {
        private readonly ModulesOrchestrator _modulesOrchestrator;

        private PushWithCouponController _pushWithCouponController;

        public PushWithCouponStarter(ModulesOrchestrator modulesOrchestrator)
        {
            _modulesOrchestrator = modulesOrchestrator;
        }

        public void Start()
        {
            var controllerFactory = _modulesOrchestrator.ComponentContext.Resolve<ControllerFactory>();

            _pushWithCouponController = controllerFactory.CreateEx<PushWithCouponController>()
                .WithContext(_modulesOrchestrator.RootViewContext)
                .Build();

            _modulesOrchestrator.AddController(_pushWithCouponController);
        }

        public void Dispose()
        {
            _modulesOrchestrator.RemoveController(_pushWithCouponController);
        }
    }

}
