/*
 * Loads the intro scene and exposes the task of a StartPopupHandler bound to the "start" object,
 * so callers can await that handler.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame327.Rounds
{
    using System.Threading.Tasks;

    using NewMinigameEngine.Core;
    using NewMinigameEngine.Helpers;

    internal class IntroPopup : SceneBase
    {
        protected override string ScenePath => "bonus/intro/scene.object";

        public Task WaitForResult()
        {
            var startHandler = new StartPopupHandler(this.Scene, "start");

            return startHandler.Result;
        }
    }
}
