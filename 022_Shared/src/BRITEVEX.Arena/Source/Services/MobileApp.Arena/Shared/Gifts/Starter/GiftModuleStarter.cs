/*
 * Starts and stops the gift module by adding a share-gift controller to the module orchestrator
 * and later removing it. Start resolves the controller factory from the orchestrator's container,
 * builds the controller with the root view context and registers it. Dispose removes it and drops
 * the reference.
 */
using Autofac;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.Shared.Gifts.Controller;

namespace BRITEVEX.Shared.Gifts.Starter
{
    public class GiftModuleStarter : IModuleStartable
    {
        private readonly ModulesOrchestrator _modulesOrchestrator;
        private ShareGiftController _controller;

        public GiftModuleStarter(ModulesOrchestrator modulesOrchestrator)
        {
            _modulesOrchestrator = modulesOrchestrator;
        }

        public void Dispose()
        {
            // The null check makes Dispose do nothing before Start or on a second call.
            if (_controller != null)
            {
                _modulesOrchestrator.RemoveController(_controller);
                _controller = null;
            }
        }

        public void Start()
        {
            var controllerFactory = _modulesOrchestrator.ComponentContext.Resolve<ControllerFactory>();
            _controller =
                controllerFactory.CreateEx<ShareGiftController>(null)
                .WithContext(_modulesOrchestrator.RootViewContext)
                .Build();
            _modulesOrchestrator.AddController(_controller);
        }
    }
}
