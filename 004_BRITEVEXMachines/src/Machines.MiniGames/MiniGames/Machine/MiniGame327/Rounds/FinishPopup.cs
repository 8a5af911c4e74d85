/*
 * Shows the end-of-bonus popup. The constructor stores the formula and total-win strings and turns
 * the flag into a page state. Init writes those values into the scene. WaitForResult hands the
 * scene and its back_to_game and share ids to a FinishPopupHandler and returns that handler's
 * boolean task.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame327.Rounds
{
    using System.Threading.Tasks;

    using NewMinigameEngine.Core;
    using NewMinigameEngine.Helpers;

    internal class FinishPopup : SceneBase
    {
        private readonly string _formula;

        private readonly string _totalWin;

        private readonly string _pageState;

        protected override string ScenePath => "bonus/win/scene.object";

        public FinishPopup(string formula, string totalWin, bool isWin)
        {
            this._formula = formula;
            this._totalWin = totalWin;
            // This picks the "win" or "lose" state that Init puts on the pages object.
            this._pageState = isWin ? "win" : "lose";
        }

        protected override void Init()
        {
            this.Scene.ById("formula_text").ChangeText(this._formula);
            this.Scene.ById("total_win_text").ChangeText(this._totalWin);
            this.Scene.ById("pages").ToState(this._pageState);
        }

        public Task<bool> WaitForResult()
        {
            // Each call builds a new handler over the same scene.
            var handler = new FinishPopupHandler(this.Scene, "back_to_game", "share");
            return handler.Result;
        }
    }
}
