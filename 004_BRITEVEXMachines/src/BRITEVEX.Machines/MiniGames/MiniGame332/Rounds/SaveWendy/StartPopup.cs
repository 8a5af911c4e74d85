/*
 * Shows the Wendy intro scene; WaitForResult completes once the start button handler reports, with
 * no value passed back.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.SaveWendy
{
    public class StartPopup : SceneBase
    {
        protected override string ScenePath
        {
            get { return "bonus/wendy/intro/scene.object"; }
        }

        public Task WaitForResult()
        {
            var handler = new StartPopupHandler(Scene, "start");
            return handler.Result;
        }
    }
}
