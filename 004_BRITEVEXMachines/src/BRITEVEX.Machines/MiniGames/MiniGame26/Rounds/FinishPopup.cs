/*
 * Shows the bonus win scene at the end of minigame 26. Init writes the formula, total win and map
 * count into the scene's text objects. It then switches the "pages" object to its "big_win" or
 * "win" state. WaitForResult gives the loaded scene to a FinishPopupHandler that watches the
 * "back_to_game" and "share" controls, and returns that handler's task.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame26.Rounds
{
    public class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly int _winMaps;
        private readonly bool _isBigWin;

        protected override string ScenePath {
            get { return "bonus/win/scene.object"; }
        }

        public FinishPopup(string formula, string totalWin, int winMaps, bool isBigWin)
        {
            _formula = formula;
            _totalWin = totalWin;
            _winMaps = winMaps;
            _isBigWin = isBigWin;
        }

        protected override void Init()
        {
            Scene.AllById<TextSceneObject>(string.Format("formula_text{0}", string.Empty)).ChangeText(_formula);
            Scene.AllById<TextSceneObject>(string.Format("total_win_text{0}", string.Empty)).ChangeText(_totalWin);
            Scene.ById("kingdoms_txt").ChangeText(_winMaps);

            Scene.ById("pages").ToState(_isBigWin ? "big_win" : "win", null);
        }

        public Task<bool> WaitForResult()
        {
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return handler.Result;
        }
    }
}
