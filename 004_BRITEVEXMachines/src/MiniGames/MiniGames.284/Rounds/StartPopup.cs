/*
 * Binds the scene to the bonus intro scene object and turns its "start" popup into an awaitable
 * task.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame284.Rounds
{
    internal class StartPopup : SceneBase
    {
        protected override string ScenePath
        {
            get { return "bonus/intro/scene.object"; }
        }

        /// <summary>
        /// Creates a new handler on every call and returns that handler's Result task.
        /// </summary>
        public Task WaitForResult()
        {
            var popup = new StartPopupHandler(Scene, "start");
            return popup.Result;
        }
    }
}
