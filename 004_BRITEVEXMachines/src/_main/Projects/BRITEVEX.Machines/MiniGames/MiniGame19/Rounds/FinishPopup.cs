/*
 * Shows the end-of-bonus popup. The formula and total win texts are written into every text object
 * carrying those ids, and the pages are switched to the win or lose state. It then returns a task
 * from a handler bound to the "back_to_game" and "share" objects.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using static NewMinigameEngine.Helpers.SceneExtensions;

namespace BRITEVEX.Machines.MiniGames.MiniGame19.Rounds
{
    internal class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly bool _isWin;

        protected override string ScenePath => "bonus/win/scene.object";

        public FinishPopup(string formula, string totalWin, bool isWin)
        {
            _formula = formula;
            _totalWin = totalWin;
            _isWin = isWin;
        }

        protected override void Init()
        {
            // AllById updates every match, so duplicated text objects show the same value.
            AllById<TextSceneObject>(Scene, "formula_text")
                .ChangeText(_formula);
            AllById<TextSceneObject>(Scene, "total_win_text")
                .ChangeText(_totalWin);
            ById(Scene, "pages").ToState(_isWin ? "win" : "lose");
        }

        public Task<bool> WaitForResult()
        {
            // Each call creates a new handler and returns its Result task without awaiting it.
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return handler.Result;
        }
    }
}
