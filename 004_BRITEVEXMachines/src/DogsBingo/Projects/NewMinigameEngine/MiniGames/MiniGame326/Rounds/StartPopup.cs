/*
 * Shows the intro scene as a popup and lets callers await the start signal from its "start"
 * element.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame326.Rounds
{
    internal class StartPopup : SceneBase
    {
        protected override string ScenePath
        {
            get { return "bonus/intro/scene.object"; }
        }

        public Task WaitForResult()
        {
            // A new handler is made on each call, so each call waits afresh.
            var popupHandler = new StartPopupHandler(Scene, "start");
            return popupHandler.Result;
        }
    }
}
