/*
 * Loads the intro scene and returns a task that completes through a StartPopupHandler bound to its
 * start node.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame265.Rounds
{
	internal class StartPopup : SceneBase
	{
		protected override string ScenePath => "bonus/intro/scene.object";
		public Task WaitForResult()
		{
			var handler = new StartPopupHandler(Scene, "start");
			return handler.Result;
		}
	}
}
