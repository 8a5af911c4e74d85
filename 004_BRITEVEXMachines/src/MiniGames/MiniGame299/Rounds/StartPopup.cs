/*
 * Loads the bonus intro scene; WaitForResult builds a handler on its start id and returns that
 * handler's task for callers to await.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.MiniGames.MiniGame299.Rounds
{
    internal class StartPopup : SceneBase
    {
        protected override string ScenePath => "bonus/intro/scene.object";

        public Task WaitForResult()
        {
            var popupHandler = new StartPopupHandler(Scene, "start");
            return popupHandler.Result;
        }
    }
}
