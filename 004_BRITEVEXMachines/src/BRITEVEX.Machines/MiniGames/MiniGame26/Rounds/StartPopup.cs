/*
 * Intro scene for minigame 26; WaitForResult returns the task of a StartPopupHandler bound to the
 * scene's "start" control.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame26.Rounds
{
    public class StartPopup : SceneBase
    {
        protected override string ScenePath {
            get { return "bonus/intro/scene.object"; }
        }

        public Task WaitForResult()
        {
            var handler = new StartPopupHandler(Scene, "start");
            return handler.Result;
        }
    }
}
