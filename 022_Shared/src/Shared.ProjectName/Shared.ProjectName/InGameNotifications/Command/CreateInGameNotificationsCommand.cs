/*
 * Handles the "AddInGameNotifications" event-bus command by attaching an in-game notification
 * controller under an existing parent controller. The binder maps that command name, under the
 * "SM.InGameNotifications" prefix, to CreateInGameNotificationsCommand. When the command runs, it
 * finds the parent in the modules orchestrator by the tag given in the parameters. It builds the
 * child controller with the parameters' view context and canvas, and adds it to that parent.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Autofac;
using Core.Utils;
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InGameNotifications.API.EventBus.Params;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.Shared.InGameNotifications.Controller;

namespace BRITEVEX.Shared.InGameNotifications.Command
{
    public class CreateInGameNotificationsCommand : EventBusCommand<CreateInGameNotificationsCommandParams>
    {
        private readonly IControllerFactory _controllerFactory;
        private readonly ModulesOrchestrator _orchestrator;

        public CreateInGameNotificationsCommand(
            IControllerFactory controllerFactory,
            ModulesOrchestrator orchestrator,
            ResponseWithTopic responseWithTopic,
            IEventBusService busService)
            : base(responseWithTopic, busService)
        {
            _controllerFactory = controllerFactory;
            _orchestrator = orchestrator;
        }

        protected override Task ProcessCommand(CreateInGameNotificationsCommandParams param)
        {
            // When no controller is registered under the tag, the command does nothing and still
            // completes successfully.
            var parentController = _orchestrator.GetByTag(param.ParentTag);
            if (parentController != null)
            {
                // The child is built on the command's view context and canvas, so notifications
                // are drawn into the canvas supplied by the caller.
                var inGameNotificationController = _controllerFactory
                    .CreateEx<InGameNotificationController>()
                    .WithContext(param.ViewContext)
                    .WithCanvas(param.Canvas)
                    .Build();

                parentController.AddController(inGameNotificationController);
            }

            // All the work is synchronous, so an already completed task is returned.
            return TaskUtils.CompletedTask;
        }
    }

    public class InGameNotificationsCommandBinder : GenericCommandBinder
    {
        public InGameNotificationsCommandBinder(
            IEventBusSubscriber subscriber)
            : base(subscriber, "SM.InGameNotifications")
        {
            // This binding ties the "AddInGameNotifications" name to the command class.
            Bind("AddInGameNotifications")
                .To<CreateInGameNotificationsCommand>()
                .Build();
        }
    }
}
