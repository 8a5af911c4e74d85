/*
 * Adds room-aware handling to LaunchGameCommand, together with a stricter launch check. The error
 * handler compares the given room with whether the game is a classic-room game. If they match, it
 * bubbles a scroll-and-launch event. If not, it saves the game id in gamer settings and bubbles an
 * event that opens the other room. A game can launch only if the repository allows it and it is
 * downloaded.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.Shared.Navigation.Converter;
using BRITEVEX.Shared.Navigation.Events;
using Core.Utils;

namespace BRITEVEX.Shared.Navigation.Command
{
	public class LaunchGameWithNavigationCommand : LaunchGameCommand
	{
		private readonly IGamesProvider _gamesProvider;
		private readonly IGamerSettings _gamerSettings;

		public LaunchGameWithNavigationCommand(ResponseWithTopic responseWithTopic, IEventBusService busService, ModulesOrchestrator orchestrator, IOverlayFactory overlayFactory,
			IGamesProvider gamesProvider, IControllerFactory controllerFactory, IGamerSettings gamerSettings, ILaunchSourceToTagConverter launchSourceConverter) : base(responseWithTopic, busService, orchestrator, overlayFactory, controllerFactory, launchSourceConverter)
		{
			_gamerSettings = gamerSettings;
			_gamesProvider = gamesProvider;
		}

		protected override Task LaunchErrorHandler(ArenaRoom room, GameLaunchSource launchSource, GameModel game, IControllerBase controller)
		{
			// && binds tighter than ||, so this reads as (Default and not classic) or (Classic and
			// classic). In other words, the game belongs to the room already shown.
			if (room == ArenaRoom.Default && !game.IsClassicRoom
				|| room == ArenaRoom.Classic && game.IsClassicRoom)
			{
				controller.DispatchBubblingEvent(new ScrollAndLaunchGameEvent(game.GameId, launchSource));
			}
			else if (room == ArenaRoom.Default)
			{
				// The id is saved to settings before the open-room event is dispatched.
				_gamerSettings.GameNumberToOpenInClassicRoom = game.GameId;
				controller.DispatchBubblingEvent(new OpenClassicRoomEvent());
			}
			else if (room == ArenaRoom.Classic)
			{
				_gamerSettings.GameNumberToOpenInDefaultRoom = game.GameId;
				controller.DispatchBubblingEvent(new OpenDefaultRoomEvent(false));
			}

			// A room other than Default or Classic reaches this point without any event being
			// dispatched.
			return TaskUtils.CompletedTask;
		}

		/// <summary>
		/// Both repository checks must pass; a game that is allowed but not yet downloaded cannot
		/// be launched.
		/// </summary>
		protected override bool CanLaunchGame(GameModel game) => _gamesProvider.GamesRepository.CanLaunch(game) && _gamesProvider.GamesRepository.IsDownloaded(game);
	}
}
