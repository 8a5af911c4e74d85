/*
 * Loads the intro scene. WaitForResult completes through a StartPopupHandler bound to the start
 * object, and Hide returns the task of the scene object's move state.
 */
using System.Threading.Tasks;
using Evtero;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame324.Rounds
{
    internal class IntroPopup : SceneBase
    {
        protected override string ScenePath
        {
            get { return "bonus/intro/scene.object"; }
        }
        public Task WaitForResult()
        {
            var startPopupHandler = new StartPopupHandler(Scene, "start");
            return startPopupHandler.Result;
        }

        public Task Hide()
        {
            return Scene.ById("scene").ToStateAsync("move");
        }
    }
}
