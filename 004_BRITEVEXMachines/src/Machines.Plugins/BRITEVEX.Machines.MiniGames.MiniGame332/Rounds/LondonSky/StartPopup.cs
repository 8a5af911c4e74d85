/*
 * Shows the London intro popup and returns a task that completes when the handler built on the
 * "start" element finishes.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;

namespace BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.LondonSky {
	public class StartPopup: SceneBase {
		protected override string ScenePath {
			get { return "bonus/london/intro/scene.object"; }
		}

		public Task WaitForResult() {
			var handler = new StartPopupHandler(Scene, "start");
			return handler.Result;
		}
	}
}
