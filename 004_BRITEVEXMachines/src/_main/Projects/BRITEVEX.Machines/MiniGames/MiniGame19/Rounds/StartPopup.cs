/*
 * Shows the intro scene and returns a task from a handler bound to its "start" object, which the
 * caller can await before the rounds begin.
 */
using System.Threading.Tasks;
using Evtero;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame19.Rounds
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
