/*
 * Shows the bonus intro popup and waits on its start handler; the root object fades out only when
 * the handler's result is true.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame10.Rounds
{
    internal class NautilusIntroPopup : SceneBase
    {
        protected override string ScenePath
        {
            get { return "bonus/intro/scene.object"; }
        }

        public async Task Show()
        {
            var handler = new StartPopupHandler(Scene, "start");
            if (await handler.Result)
                await Scene.ById("root").ToStateAsync("fadeout");
        }
    }
}
