/*
 * Displays the end-of-round popup. The constructor stores the formula, total win and goldfish
 * flag, Init fills the scene from them, and WaitForResult hands the scene to a FinishPopupHandler
 * and returns that handler's task.
 */
using System.Threading.Tasks;
using Evtero;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using Evtero.Scene;

namespace BRITEVEX.Machines.MiniGames.MiniGame274.Rounds
{
    public class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly bool _isAllGoldfish;
        
        protected override string ScenePath
        {
            get { return "bonus/win/scene.object"; }
        }

        public FinishPopup(string formula, string totalWin, bool isAllGoldfish)
        {
            _formula = formula;
            _totalWin = totalWin;
            _isAllGoldfish = isAllGoldfish;
        }

        protected override void Init()
        {
            // The flag picks the state of the pages object: true selects win, false selects lose.
            Scene.ById((FastString)"pages").ToState((FastString)(_isAllGoldfish ? "win" : "lose"));
            Scene.AllById<TextSceneObject>((FastString)string.Format("formula_text{0}", string.Empty))
                .ChangeText(_formula);
            Scene.ById((FastString)"total_win_text").ChangeText(_totalWin);
        }

        public Task<bool> WaitForResult()
        {
            // The scene and the two ids go to the handler, which supplies the awaited bool.
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return handler.Result;
        }
    }
}
