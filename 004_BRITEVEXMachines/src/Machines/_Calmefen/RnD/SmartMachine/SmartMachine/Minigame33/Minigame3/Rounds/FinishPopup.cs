/*
 * Shows the bonus win popup. The constructor stores the formula text, the total win text, the win
 * size and a multiplier flag. Init maps the win size and flag onto a page state and a sound state,
 * then fills the formula and total labels. WaitForResult hands the loaded scene to a
 * FinishPopupHandler that watches the back_to_game and share controls, and returns its bool
 * result.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame33.Rounds
{
    public class FinishPopup: SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly WinType _popUpType;
        private readonly bool _isMultiplier;

        protected override string ScenePath => "bonus/win/scene.object";

        public FinishPopup(string formula, string totalWin, WinType winType, bool isMultiplier = false)
        {
            _formula = formula;
            _totalWin = totalWin;
            _popUpType = winType;
            _isMultiplier = isMultiplier;
        }

        protected override void Init()
        {
            var pages = Scene.ById("pages");
            pages.ToState(GetPageStateId());

            var sounds = Scene.ById("sounds");
            sounds.ToState(GetSoundStateId());
            
            // AllById reaches every formula_text object under pages, so each page variant shows
            // the same formula.
            var formula = pages.AllById("formula_text");
            formula.ChangeText(_formula);

            var totalWin = Scene.ById("total_win_text");
            totalWin.ChangeText(_totalWin);
        }

        private string GetPageStateId()
        {
            // A win type other than SmallWin or BigWin keeps this empty name.
            var resultStateName = string.Empty;
            switch (_popUpType)
            {
                case WinType.SmallWin:
                    // For example, SmallWin with the multiplier flag gives small_win_multi and
                    // without it small_win_default, while the plain BigWin page is just big_win.
                    resultStateName = _isMultiplier ? "small_win_multi" : "small_win_default";
                    break;
                case WinType.BigWin:
                    resultStateName = _isMultiplier ? "big_win_multi" : "big_win";
                    break;
            }

            return resultStateName;
        }

        private string GetSoundStateId()
        {
            // The sound state ignores the multiplier flag, so both page variants of a win size
            // share one sound.
            var resultStateName = string.Empty;
            switch (_popUpType)
            {
                case WinType.SmallWin:
                    resultStateName = "small_win";
                    break;
                case WinType.BigWin:
                    resultStateName = "big_win";
                    break;
            }

            return resultStateName;
        }


        public Task<bool> WaitForResult()
        {   
            return new FinishPopupHandler(Scene, "back_to_game", "share").Result;
        }
    }
}
