/*
 * Builds the end-of-bonus win popup from values passed to the constructor. On Init it starts the
 * background sound, switches the pages to a big or small win layout, writes the formula and
 * total-win strings into every matching text object, and shows the chosen breed's dog in the group
 * that matches the win type. WaitForResult then hands the scene to a handler watching the back
 * button and share checkbox and returns its boolean result.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame337.Rounds
{
    public class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly WinType _winType;
        private readonly int _breedType;

        protected override string ScenePath
        {
            get { return "bonus/win/scene.object"; }
        }

        public FinishPopup(string formula, string totalWin, WinType winType, int breedType)
        {
            _formula = formula;
            _totalWin = totalWin;
            _winType = winType;
            _breedType = breedType;
        }

        protected override void Init()
        {
            var soundBg = Scene.ById("sound_bg");
            soundBg.ToState("play");

            var pages = Scene.ById("pages");
            pages.ToState(GetState());

            // Formula texts are searched only under pages, while total-win texts are searched
            // across the whole scene.
            var formulas = pages.FindAllById<SceneObject>("txt_formulaText");
            
            foreach (var formula in formulas)
                TextHelpers.ChangeText(formula, _formula);

            var totalWins = Scene.FindAllById<SceneObject>("txt_totalWin");

            foreach (var totalWin in totalWins)
                TextHelpers.ChangeText(totalWin, _totalWin);

            // Any win type other than BigWin falls to the small-win dog group.
            if (_winType == WinType.BigWin)
            {
                var dogsBigWin = Scene.ById("dogs_big_win");
                dogsBigWin.ToState($"dog_{_breedType}");
            }
            else
            {
                var dogsSmallWin = Scene.ById("dogs_small_win");
                dogsSmallWin.ToState($"dog_{_breedType}");
            }
        }

        private string GetState()
        {
            return _winType == WinType.BigWin ? "big_win" : "small_win";
        }

        public Task<bool> WaitForResult()
        {
            var popupHandler = new FinishPopupHandler(Scene, "btn_backToGame", "ckx_share");
            return popupHandler.Result;
        }
    }
}
