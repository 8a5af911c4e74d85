/*
 * Loads the intro scene and returns the Result task of a StartPopupHandler built on that scene and
 * its "start" element.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Models;

namespace BRITEVEX.Machines.MiniGames.MiniGame274.Rounds
{
    public class StartPopup : SceneBase
    {
        protected override string ScenePath => "bonus/intro/scene.object";

        public Task WaitForResult()
        {
            var popupPlayerResult = new StartPopupHandler(Scene, "start");
            return popupPlayerResult.Result;
        }
    }
}
