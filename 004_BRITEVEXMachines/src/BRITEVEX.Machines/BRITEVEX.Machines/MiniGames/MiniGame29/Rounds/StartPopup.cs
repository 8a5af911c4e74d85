/*
 * Loads the intro popup scene and returns a task that completes through a handler bound to its
 * "start" button.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame29.Rounds
{
	public class StartPopup : SceneBase
	{
		protected override string ScenePath => "bonus/intro/scene.object";

		public Task WaitForResult()
		{
			var startHandler = new StartPopupHandler(Scene, "start");
			return startHandler.Result;
		}
	}
}
