/*
 * Exposes an ICommonService as the engine's IScenePositioningService by forwarding scene centring,
 * the slot coordinate fix and the footer draw order unchanged. MiniGameBaseNewEngine.Init passes
 * this adapter to Engine.Init.
 */
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	using MinigameEngine.Infrastructure.Interface;
	
	public class MiniGameScenePositioningServiceAdapter : IScenePositioningService
	{
		private readonly ICommonService _commandService;

		public MiniGameScenePositioningServiceAdapter(ICommonService commandService)
		{
			_commandService = commandService;
		}

		public void CenterScene(SceneObject roundScene, Game game)
		{
			_commandService.CenterScene(roundScene, game);
		}

		public void FixSlotCoordinateSystemPosition(SceneObject roundScene)
		{
			_commandService.FixSlotCoordinateSystemPosition(roundScene);
		}

		public int FooterDrawOrder 
		{ 
			get
			{
				return _commandService.FooterDrawOrder;
			}
		}
	}
}
