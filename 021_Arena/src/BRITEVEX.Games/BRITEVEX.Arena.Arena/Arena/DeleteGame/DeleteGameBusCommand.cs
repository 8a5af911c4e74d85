/*
 * Event-bus command that deletes a game on request. It finds the controller registered under the
 * request's root tag in the modules orchestrator, then runs the confirmation-popup delete command
 * against that controller with the requested game.
 */
using System.Threading.Tasks;
using Core;
using Core.Utils;
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Games.API.Command.DeleteGame;
using BRITEVEX.Orchestrator.Registration;

namespace BRITEVEX.Arena.Arena.Arena.DeleteGame
{
    public class DeleteGameBusCommand : EventBusCommand<DeleteGameCommandParams>
    {
        private readonly ModulesOrchestrator _orchestrator;
        private readonly ICommandFactory _commandFactory;

        public DeleteGameBusCommand(ModulesOrchestrator orchestrator, 
            ICommandFactory commandFactory, 
            ResponseWithTopic responseWithTopic, 
            IEventBusService busService) : base(responseWithTopic, busService)
        {
            _orchestrator = orchestrator;
            _commandFactory = commandFactory;
        }

        protected override Task ProcessCommand(DeleteGameCommandParams param)
        {
            // If no controller has that tag, the request completes at once without doing anything.
            var controller = _orchestrator.GetByTag(param.RootTag);
            return controller != null
                ? _commandFactory.Get<DeleteGameResourcesWithConfirmationPopupCommand>()
                    .Execute(param.GameModel, controller)
                : TaskUtils.CompletedTask;
        }
    }
}
