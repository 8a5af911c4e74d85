/*
 * Win popup scene. The constructor stores the formula and total-win strings, and Init writes them
 * into the matching text elements of the scene.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace MiniGames.Rounds.MiniGame15.Rounds
{
    public class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;

        protected override string ScenePath => "bonus/win/scene.object";

        public FinishPopup(string formula, string totalWin)
        {
            _formula = formula;
            _totalWin = totalWin;
        }

        protected override void Init()
        {
            Scene.ById("formula_text").ChangeText(_formula);
            Scene.ById("total_win_text").ChangeText(_totalWin);
        }

        /// <summary>
        /// Each call creates a new handler on the "back_to_game" and "share" elements and returns
        /// its boolean task; MiniGame passes that value on as the result.
        /// </summary>
        public Task<bool> WaitForResult()
        {
            var finishPopupHandler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return finishPopupHandler.Result;
        }
    }
}
