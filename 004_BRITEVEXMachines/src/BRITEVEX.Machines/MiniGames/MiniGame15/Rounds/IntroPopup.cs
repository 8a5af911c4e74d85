/*
 * Intro popup scene. WaitForResult returns a task from a handler on the scene's "start" element,
 * and MiniGame awaits that task before removing the popup and starting the round.
 */
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using System.Threading.Tasks;

namespace MiniGames.Rounds.MiniGame15.Rounds
{
    public class StartPopup : SceneBase
    {
        protected override string ScenePath => "bonus/intro/scene.object";
        
        public Task WaitForResult()
        {
            var startPopupHandler = new StartPopupHandler(Scene, "start");
            return startPopupHandler.Result;
        }
    }
}
