/*
 * Shows the closing popup of the bonus: initialization switches the pages node to win or lose by
 * the character flag and writes the formula and total-win strings, which arrive already formatted.
 * WaitForResult then builds a FinishPopupHandler over the scene with the back_to_game and share
 * ids and returns its pending result.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Views.Rows;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample.Rounds
{
    public class FinishPopup : SceneBase
    {
        private readonly bool _isCharacterWin;
        private readonly string _formula;
        private readonly string _totalWin;

        protected override string ScenePath
        {
            get
            {
                return "bonus/win/scene.object";
            }
        }

        public FinishPopup(bool isCharacterWin, string formula, string totalWin)
        {
            _isCharacterWin = isCharacterWin;
            _formula = formula;
            _totalWin = totalWin;
        }

        protected override void OnInitialize()
        {
            var correctness = Scene.ById("pages");
            // Only the two state names win and lose are ever applied here.
            StateHelpers.ToState(correctness, _isCharacterWin ? "win" : "lose");

            var formulaText = Scene.ById("formula_text");
            formulaText.ChangeText(_formula);

            Scene.ById("total_win_text")
                .ChangeText(_totalWin);
        }

        public Task<bool> WaitForResult()
        {
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return handler.Result;
        }
    }
}
