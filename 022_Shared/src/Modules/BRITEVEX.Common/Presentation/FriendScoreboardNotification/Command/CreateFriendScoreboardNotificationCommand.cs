/*
 * Handles the create-notification command by attaching a friend scoreboard notification controller
 * beneath the orchestrator's slot controller. The new controller is built with the view context
 * and canvas carried in the command parameters. It is added only when a module tagged
 * "SlotController" is found; otherwise the command completes without creating anything.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.ToastNotifications;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.ProxyParams;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.Shared.FriendScoreboard.Notification.Controller;
using BRITEVEX.Shared.FriendScoreboard.Notification.UI;

namespace BRITEVEX.Shared.FriendScoreboard.Command
{
    public class CreateFriendScoreboardNotificationCommand : EventBusCommand<ControllerCreationParams>
    {
        private readonly IControllerFactory _controllerFactory;
        private readonly ModulesOrchestrator _orchestrator;

        public CreateFriendScoreboardNotificationCommand(
            ResponseWithTopic responseWithTopic,
            IEventBusService busService,
            IControllerFactory controllerFactory,
            ModulesOrchestrator orchestrator)
            : base(responseWithTopic, busService)
        {
            _controllerFactory = controllerFactory;
            _orchestrator = orchestrator;
        }

        protected override async Task ProcessCommand(ControllerCreationParams param)
        {
            // The lookup by tag happens on every command, so the result reflects whichever module
            // is registered at the moment the command runs.
            var slotController = _orchestrator.GetByTag("SlotController");
            if (slotController != null)
            {
                // BuildAsync is awaited before AddController, so the slot controller only ever
                // receives a fully built controller.
                var scoreboardController =
                    await
                    _controllerFactory.CreateEx<FriendScoreboardNotificationController>()
                                  .WithContext(param.ViewContext)
                                  .WithCanvas(param.Canvas)
                                  .BuildAsync();
                slotController.AddController(scoreboardController);
            }
        }
    }
}
