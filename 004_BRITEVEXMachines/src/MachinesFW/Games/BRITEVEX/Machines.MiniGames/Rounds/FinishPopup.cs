/*
 * Shows a popup scene loaded from a fixed path: the constructor stores a formula string, a
 * total-win string and a win flag, Init writes these into the scene, and WaitForResult passes the
 * scene to a FinishPopupHandler and returns that handler's Result task.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame12.Rounds
{
    internal class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly bool _isWin;

        protected override string ScenePath {
            get { return ("bonus/win/scene.object"); }
        }

        public FinishPopup(string formula, string totalWin, bool isWin)
        {
            _formula = formula;
            _totalWin = totalWin;
            _isWin = isWin;
        }

        protected override void Init()
        {
            Scene.ById("formula_text").ChangeText(_formula);
            Scene.ById("total_win_text").ChangeText(_totalWin);
            // A true flag selects the "win" state of the pages element, and false selects "lose".
            Scene.ById("pages").ToState(_isWin ? "win" : "lose");
        }

        public Task<bool> WaitForResult()
        {
            // Each call builds a new handler on the current Scene.
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return handler.Result;
        }
    }
}
