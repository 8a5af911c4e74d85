/*
 * Puts the formula and total-win strings into both the big and small text variants of the bonus
 * win scene, then switches its pages object to the big_win or small_win state chosen at
 * construction. WaitForResult returns a task that a FinishPopupHandler completes from the scene's
 * back_to_game and share ids.
 */
using Evtero;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame14NewEngine.Rounds {
    internal class FinishPopup : SceneBase {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly string _pageState;

        protected override string ScenePath
        {
            get { return "bonus/win/scene.object"; }
        }

        public FinishPopup(string formula, string totalWin, bool isBigWin) {
            _formula = formula;
            _totalWin = totalWin;
            _pageState = isBigWin ? "big_win" : "small_win";
        }

        protected override void Init() {
            Scene.ById("formula_text_big").ChangeText(_formula);
            Scene.ById("total_win_big").ChangeText(_totalWin);
            Scene.ById("formula_text_small").ChangeText(_formula);
            Scene.ById("total_win_small").ChangeText(_totalWin);
            // Both variants already hold the text by this point, so whichever page state is shown
            // is complete.
            Scene.ById("pages").ToState(_pageState, null);
        }

        public Task<bool> WaitForResult() {
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return handler.Result;
        }
    }
}
