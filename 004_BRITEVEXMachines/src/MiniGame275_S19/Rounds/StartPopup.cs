/*
 * Shows the intro scene from bonus/intro/scene.object. WaitForResult returns a task tied to its
 * start button, and HideAnimation returns the task of the popup's hide animation so the caller can
 * await it.
 */
using System.Threading.Tasks;
using Evtero;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame275.Rounds
{
    class StartPopup : SceneBase
    {
        protected override string ScenePath => "bonus/intro/scene.object";

        public Task WaitForResult()
        {
            var startPopupHandler = new StartPopupHandler(Scene, "start");
            return startPopupHandler.Result;
        }

        public Task HideAnimation()
        {
            return Scene
                .ById(new FastString("popup_states"))
                .ToStateAsync(new FastString("hide"));
        }
    }
}
