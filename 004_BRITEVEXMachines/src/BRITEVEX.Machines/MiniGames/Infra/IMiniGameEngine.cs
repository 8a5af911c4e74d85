/*
 * A mini game that carries a game id and receives its game, session, preloader result, screen
 * controller, UI factory, API, replay bonus, root scene and navigator through Init.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public interface IMiniGameEngine : IMiniGame
	{
		int GameId { get; set; }

		void Init(Game game, GameSession gameSession, BonusPreloaderResult result, MachineScreenController screenController,
			UIFactory uiFactory, IMiniGameApi miniGameApi, IReplayBonus replayBonus, SceneObject root, Navigator navigator);
	}
}
