/*
 * Handles the bus command that opens a game. It picks the root controller for the launch source
 * through the converter and the orchestrator. If CanLaunchGame allows it, it then adds a
 * GameLaunchController under that root, set up with the icon view model, the launch source and the
 * additional id. LaunchErrorHandler runs in every case: after that launch task completes, or
 * straight away when the launch was refused. Both hooks are virtual, so subclasses decide
 * eligibility and what follows; here every game passes and the handler does nothing.
 */
using System;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.Controllers.Extensions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Games.API.Command.LaunchGame;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.Shared.Navigation.Controller;
using BRITEVEX.Shared.Navigation.Converter;

namespace BRITEVEX.Shared.Navigation.Command
{

    [Obsolete("Use LaunchGameEventBusCommand instead")]
    public class LaunchGameCommand : EventBusCommand<LaunchGameParams>
    {
        private readonly ModulesOrchestrator _orchestrator;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IControllerFactory _controllerFactory;
        private readonly ILaunchSourceToTagConverter _launchSourceConverter;

        public LaunchGameCommand(ResponseWithTopic responseWithTopic, IEventBusService busService, ModulesOrchestrator orchestrator, IOverlayFactory overlayFactory, IControllerFactory controllerFactory, ILaunchSourceToTagConverter launchSourceConverter) : base(responseWithTopic, busService)
        {
            _orchestrator = orchestrator;
            _overlayFactory = overlayFactory;
            _controllerFactory = controllerFactory;
            _launchSourceConverter = launchSourceConverter;
        }

        protected override async Task ProcessCommand(LaunchGameParams param)
        {
            var game = param.GameIconViewModel.GameModel;
            var room = param.Room;
            var launchSource = param.LaunchSource;

            // The root is resolved before the eligibility check because LaunchErrorHandler also
            // receives it; for example, a Slots source resolves the controller tagged
            // SlotController.
            IControllerBase controller = _orchestrator.GetByTag(_launchSourceConverter.GetRootTag(launchSource));

            if (CanLaunchGame(game))
            {
                // Because this is awaited, LaunchErrorHandler only runs once the task returned by
                // CreateAndAddController completes.
                await controller.CreateAndAddController<GameLaunchController, Evtero.Unit>(_controllerFactory, _overlayFactory,
                    c =>
                    {
                        c.Game = param.GameIconViewModel;
                        c.LaunchSource = launchSource;
                        c.LaunchSourceAdditionalId = param.LaunchSourceAdditionalId;
                    });
            }

            await LaunchErrorHandler(room, launchSource, game, controller);
        }


        /// <summary>
        /// Default eligibility lets every game through; override it to block launches.
        /// </summary>
        protected virtual bool CanLaunchGame(GameModel game)
        {
            return true;
        }

        /// <summary>
        /// Called after every launch attempt, whether or not the game was launched; the default
        /// returns an already completed task.
        /// </summary>
        protected virtual Task LaunchErrorHandler(ArenaRoom room, GameLaunchSource launchSource, GameModel game, IControllerBase controller)
        {
            return Core.Utils.TaskUtils.CompletedTask;
        }

    }
}
