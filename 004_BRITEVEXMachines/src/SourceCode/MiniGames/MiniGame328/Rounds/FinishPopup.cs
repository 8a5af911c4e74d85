/*
 * Shows the end-of-bonus popup. The constructor stores the formula text, the total win text and
 * the outcome, and Init writes them into the scene. WaitForResult then hands the scene to a
 * FinishPopupHandler that watches two button ids, and returns its boolean result.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
    using System.Threading.Tasks;

    using Evtero;
    using Evtero.Scene;
    using Evtero.Scene.Js;
    using Evtero.Scene.JsWrappers;
    
    using NewMinigameEngine.Core;
    using NewMinigameEngine.Helpers;
    
    internal class FinishPopup : SceneBase
    {
        #region Fields

        private readonly string _formula;
        private readonly string _totalWin;
        private readonly bool _isWin;

        #endregion

        #region Properties

        protected override string ScenePath => "bonus/win/scene.object";

        #endregion

        #region Constructors

        public FinishPopup(string formula, string totalWin, bool isWin)
        {
            _formula = formula;
            _totalWin = totalWin;
            _isWin = isWin;
        }

        #endregion

        #region Methods

        protected override void Init()
        {
            // AllById updates every text object that has this id.
            Scene.AllById<TextSceneObject>("formula_text").ChangeText(_formula);
            Scene.AllById<TextSceneObject>("total_win_text").ChangeText(_totalWin);
            // The pages object switches to its win or lose state according to the stored outcome.
            Scene.ById("pages").ToState(_isWin ? "win" : "lose");
        }

        public Task<bool> WaitForResult()
        {
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");

            return handler.Result;
        }

        #endregion
    }
}
