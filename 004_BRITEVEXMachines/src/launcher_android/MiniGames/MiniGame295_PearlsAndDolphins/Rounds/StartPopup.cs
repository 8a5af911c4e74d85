/*
 * Wraps the intro popup scene. WaitForResult gives the scene's "start" element to a
 * StartPopupHandler and returns its Result task. AnimateBug returns the task that moves "bug" to
 * its "anim" state.
 */
using System.Threading.Tasks;
using Evtero;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame295.Rounds
{
    public class StartPopup : SceneBase
    {
        #region Overrides of SceneBase

        protected override string ScenePath => "bonus/intro/scene.object";

        #endregion

        #region Public methods

        public Task WaitForResult()
        {
            var handler = new StartPopupHandler(Scene, "start");
            return handler.Result;
        }

        public Task AnimateBug()
        {
            var bug = Scene.ById("bug");
            return bug.ToStateAsync("anim");
        }

        #endregion
    }
}
