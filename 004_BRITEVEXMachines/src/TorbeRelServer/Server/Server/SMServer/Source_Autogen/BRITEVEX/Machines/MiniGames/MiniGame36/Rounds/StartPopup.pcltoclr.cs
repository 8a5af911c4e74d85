/*
 * Loads the intro popup scene from its fixed path. Its task completes through a handler tied to
 * the "start" element.
 */
using Evtero.Scene;
using NewMinigameEngine.Assets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame36.Rounds
{
    public class StartPopup : SceneBase
    {
        protected override string ScenePath
        {
            get
            {
                return "bonus/intro/scene.object";
            }
        }

        /// <summary>
        /// Each call makes a new handler on the loaded scene.
        /// </summary>
        public Task WaitForResult()
        {
            var popupHandler = new StartPopupHandler(Scene, "start");
            return popupHandler.Result;
        }
    }
}
