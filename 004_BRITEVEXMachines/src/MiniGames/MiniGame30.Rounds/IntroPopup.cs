/*
 * Shows the bonus intro scene until the player presses start, then fades it out.
 */
using System.Threading.Tasks;
using Evtero;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame30.Rounds
{
    internal class IntroPopup : SceneBase
    {
        private const string StartId = "start";

        protected override string ScenePath
        {
            get { return "bonus/intro/scene.object"; }
        }

        public async Task Start()
        {
            var handler = new StartPopupHandler(Scene, StartId);
            await handler.Result;

            // Start returns only after the fade_out state on the so node has finished.
            await Scene.ById(new FastString("so")).ToStateAsync("fade_out");
        }
    }
}
