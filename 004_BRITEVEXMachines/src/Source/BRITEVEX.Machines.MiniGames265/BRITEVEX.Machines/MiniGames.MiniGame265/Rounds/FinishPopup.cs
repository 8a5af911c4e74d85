/*
 * Fills the bonus win scene with formula and total win text, switches its pages to a win or lose
 * state, and lets the caller await a true or false result from its two buttons.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame265.Rounds
{
    internal class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly string _pageState;

        protected override string ScenePath { get; } = "bonus/win/scene.object";

        public FinishPopup(string formula, string totalWin, bool isWin)
        {
            _formula = formula;
            _totalWin = totalWin;
            // The flag is reduced to a state name here and applied to the "pages" element in Init.
            _pageState = isWin ? "win" : "lose";
        }

        protected override void Init()
        {
            Scene.ById("formula_text").ChangeText(_formula);
            Scene.ById("total_win_text").ChangeText(_totalWin);
            Scene.ById("pages").ToState(_pageState);
        }

        public Task<bool> WaitForResult()
        {
            // Each call creates a new handler bound to the "back_to_game" and "share" elements, so
            // each call waits on a separate result.
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return handler.Result;
        }
    }
}
