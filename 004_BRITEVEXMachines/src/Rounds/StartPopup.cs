/*
 * Loads the intro scene and waits through StartPopupHandler for its start object. Hide fades the
 * scene out by moving root to the fadeout state.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame330.Rounds
{
	internal class StartPopup :SceneBase
	{
		protected override string ScenePath { get { return "bonus/intro/scene.object"; } }

		public Task WaitForResult()
		{
			var resultSource = new StartPopupHandler(Scene, "start");
			return resultSource.Result;
		}

		public Task Hide()
		{
			return Scene.ById<SceneObject>("root").ToStateAsync("fadeout");
		}
	}
}
