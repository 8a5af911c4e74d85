/*
 * Handles an event-bus request to launch a machine by its id. The game is looked up in the games
 * repository. A missing or empty game ends the request at once, without error. Otherwise an icon
 * view model is built and copied into launch parameters. A GameLaunchController is then created in
 * the orchestrator module whose tag comes from the launch source. The reply is
 * UnitSerializable.Nothing in every case, so the caller cannot tell whether a launch started.
 */
using System.Threading;
using System.Threading.Tasks;
using EventBus.Events.Data;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.RequestCommands;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.Shared.Contracts;
using BRITEVEX.Shared.Navigation.Controller;
using BRITEVEX.Shared.Navigation.Converter;

namespace BRITEVEX.Shared.Navigation.Command
{
	public class LaunchGameEventBusCommand : IEventBusRequestCommand<LaunchMachineParams, UnitSerializable>
	{
		private readonly IGamesProvider _gamesProvider;
		private readonly IGameIconViewModelBuilder _gameIconViewModelBuilder;
		private readonly ModulesOrchestrator _orchestrator;
		private readonly IOverlayFactory _overlayFactory;
		private readonly IControllerFactory _controllerFactory;
		private readonly ILaunchSourceToTagConverter _launchSourceConverter;

		public LaunchGameEventBusCommand(IGamesProvider gamesProvider, IGameIconViewModelBuilder gameIconViewModelBuilder, ModulesOrchestrator orchestrator, IOverlayFactory overlayFactory, IControllerFactory controllerFactory, ILaunchSourceToTagConverter launchSourceConverter)
		{
			_gamesProvider = gamesProvider;
			_gameIconViewModelBuilder = gameIconViewModelBuilder;
			_orchestrator = orchestrator;
			_overlayFactory = overlayFactory;
			_controllerFactory = controllerFactory;
			_launchSourceConverter = launchSourceConverter;
		}

		public Task<UnitSerializable> Execute(LaunchMachineParams launchMachineParams, CancellationTokenSource cancellationTokenSource)
		{
			GameModel game = _gamesProvider.GamesRepository.GetById(launchMachineParams.MachineId);
			// Both a null result and the GameModel.Empty value count as "not found".
			if (game == null || game == GameModel.Empty)
			{
				return Task.FromResult(UnitSerializable.Nothing);
			}

			var gameIconViewModel = _gameIconViewModelBuilder.Build(game);
			// The launch source is cast numerically from the bus value, so the two enums must keep
			// matching numeric values. The additional id is always empty on this path.
			var launchParams = new BRITEVEX.Games.API.Command.LaunchGame.LaunchGameParams
			{
				GameIconViewModel = gameIconViewModel,
				LaunchSource = (GameLaunchSource) launchMachineParams.MachineLaunchSource,
				LaunchSourceAdditionalId = string.Empty,
				OriginId = launchMachineParams.OriginId,
			};
			// Only the token is passed on; the token source itself is not cancelled or disposed
			// here.
			return AddGameLaunchController(launchParams, cancellationTokenSource.Token);
		}

		private async Task<UnitSerializable> AddGameLaunchController(BRITEVEX.Games.API.Command.LaunchGame.LaunchGameParams launchGameParams, CancellationToken token)
		{
			// The launch source picks the module tag, and the call is awaited until the controller
			// has been created and added. The callback copies each launch parameter onto the
			// controller during creation.
			await _orchestrator.GetByTag(_launchSourceConverter.GetRootTag(launchGameParams.LaunchSource))
				.CreateAndAddController<GameLaunchController, Evtero.Unit>(_controllerFactory, _overlayFactory, c =>
			{
				c.Game = launchGameParams.GameIconViewModel;
				c.LaunchSource = launchGameParams.LaunchSource;
				c.LaunchSourceAdditionalId = launchGameParams.LaunchSourceAdditionalId;
				c.OriginId = launchGameParams.OriginId;

			}, token: token);

			return UnitSerializable.Nothing;
		}
	}
}
