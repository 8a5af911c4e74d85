/*
 * Loads the intro scene and returns a task from a StartPopupHandler bound to the "start" node, so
 * callers can await it before moving on.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace MiniGames.Rounds
{
    internal class IntroPopup : SceneBase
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
    }
}
