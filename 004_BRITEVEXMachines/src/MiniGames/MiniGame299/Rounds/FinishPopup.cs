/*
 * Shows the bonus win scene: the constructor stores the formula text, the total win text and the
 * big-win flag, and Init writes them into the loaded scene. WaitForResult then builds a handler on
 * the scene with the back_to_game and share ids and returns that handler's boolean task.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.MiniGames.MiniGame299.Rounds
{
    internal class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly bool _isBigWin;
        protected override string ScenePath => "bonus/win/scene.object";

        public FinishPopup(string formula, string totalWin, bool isBigWin)
        {
            _formula = formula;
            _totalWin = totalWin;
            _isBigWin = isBigWin;
        }

        protected override void Init()
        {
            Scene.ById("formula_text").ChangeText(_formula);
            Scene.AllById<TextSceneObject>($"total_win_text{string.Empty}").ChangeText(_totalWin);
            // A true flag puts the pages object into its win_big state; false puts it into
            // win_small.
            Scene.ById("pages").ToState(_isBigWin ? "win_big" : "win_small");
        }

        public Task<bool> WaitForResult()
        {
            var popupHandler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return popupHandler.Result;
        }
    }
}
