/*
 * Loads the bonus intro scene and returns a task that a StartPopupHandler completes from the start
 * id, with no result value.
 */
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame14NewEngine.Rounds {
    internal class StartPopup : SceneBase {
        protected override string ScenePath
        {
            get { return "bonus/intro/scene.object"; }
        }

        public Task WaitForResult() {
            var handler = new StartPopupHandler(Scene, "start");
            return handler.Result;
        }
    }
}
