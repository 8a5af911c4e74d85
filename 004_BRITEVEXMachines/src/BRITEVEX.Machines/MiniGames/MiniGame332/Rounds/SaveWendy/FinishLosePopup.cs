/*
 * Shows the end-of-round popup. The constructor stores the formula text, total win text and win
 * flag, Init applies them to the scene, and WaitForResult waits on the two buttons for a bool
 * answer.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.SaveWendy
{
    public class FinishLosePopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly bool _isWin;

        protected override string ScenePath
        {
            get { return "bonus/wendy/lose/scene.object"; }
        }

        public FinishLosePopup(string formula, string totalWin, bool isWin)
        {
            _formula = formula;
            _totalWin = totalWin;
            _isWin = isWin;
        }

        protected override void Init()
        {
            // One scene serves both outcomes; the flag only switches the pages object between its
            // win and lose states.
            Scene.ById("pages").ToState(_isWin ? "win" : "lose");
            Scene.AllById<TextSceneObject>("formula_text").ChangeText(_formula);
            Scene.AllById<TextSceneObject>("total_win_text").ChangeText(_totalWin);
        }

        public Task<bool> WaitForResult()
        {
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return handler.Result;
        }
    }
}
