/*
 * Shows the end-of-bonus popup scene. On init it sets the page state to the small- or big-win
 * layout and fills in the formula and total-win texts given to the constructor. `WaitForResult`
 * then gives a task that completes when the player uses one of the two buttons.
 */
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Assets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Logic;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame36.Rounds
{
    public class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private WinType _popUpType;

        protected override string ScenePath
        {
            get
            {
                return "bonus/win/scene.object";
            }
        }

        public FinishPopup(string formula, string totalWin, WinType winType)
        {
            _formula = formula;
            _totalWin = totalWin;
            _popUpType = winType;
        }

        protected override void Init()
        {
            // The state is applied before the texts change. `AllById` updates every matching text
            // object.
            var pages = Scene.ById<SceneObject>("pages");

            pages.ToState(GetStartStateId());

            var formula_text = pages.AllById<SceneObject>("formula_text" + "");
            formula_text.ChangeText(_formula);

            var total_win_text = pages.AllById<SceneObject>("total_win_text" + "");
            total_win_text.ChangeText(_totalWin);
        }

        /// <summary>
        /// Each call makes a new handler bound to the "back_to_game" and "share" elements.
        /// </summary>
        public Task<bool> WaitForResult()
        {
            var popupHandler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return popupHandler.Result;
        }

        /// <summary>
        /// Any win type other than `SmallWin` picks the "big_win" state.
        /// </summary>
        private string GetStartStateId()
        {
            return this._popUpType == WinType.SmallWin ? "small_win" : "big_win";
        }
    }
}
