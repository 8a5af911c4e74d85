/*
 * Opening popup whose WaitForResult completes through a StartPopupHandler bound to the start
 * object. Hide returns the popup's hide transition so callers can await it.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame42.Rounds
{
    class IntroPopup : SceneBase
    {
        protected override string ScenePath
        {
            get { return "bonus/intro/scene.object"; }
        }

        public Task WaitForResult()
        {
            var handler = new StartPopupHandler(Scene, "start");
            return handler.Result;
        }

        public Task Hide()
        {
            return Scene.ById("popup").ToStateAsync("hide");
        }
    }
}
