/*
 * Intro popup. Waiting on it returns the result task of a StartPopupHandler built over its scene
 * with the identifier start.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
    class StartPopup : BasePopup
    {
        protected override string ScenePath
        {
            get { return "bonus/intro/scene.object"; }
        }
        
        public override Task WaitForResult()
        {
            var handler = new StartPopupHandler(Scene, "start");
            return handler.Result;
        }
    }
}
