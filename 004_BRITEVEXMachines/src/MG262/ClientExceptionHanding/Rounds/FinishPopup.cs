/*
 * Shows the bonus win popup: the scene fills its formula and total-win texts from the two strings
 * given to the constructor, and WaitForResult hands the scene to a handler whose boolean task it
 * returns.
 */
using System.Threading.Tasks;
using Evtero;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame262.Rounds
{
    public class FinishPopup : SceneBase
    {
        #region Nested Classes

        #region Ids

        private const string TotalWinTextName = "total_win_text";

        #endregion

        #endregion

        #region Public Properties

        protected override string ScenePath
        {
            get { return "bonus/win/scene.object"; }
        }

        #endregion

        #region Private Fields

        private readonly string _formula;
        private readonly string _totalWin;

        #endregion

        #region Constructor

        public FinishPopup(string formula, string totalWin)
        {
            _formula = formula;
            _totalWin = totalWin;
        }

        #endregion

        #region Class Methods

        #region SceneBase

        protected override void Init()
        {
            Scene.ById((FastString) "formula_text").ChangeText(_formula);
            // Every object carrying this id gets the total win string, not only the first match as
            // with ById above.
            Scene.AllById<Evtero.Scene.SceneObject>((FastString) TotalWinTextName).ChangeText(_totalWin);
        }

        public Task<bool> WaitForResult()
        {
            // Each call builds a fresh handler bound to the back_to_game and share ids, so calling
            // twice wires the scene twice.
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return handler.Result;
        }

        #endregion

        #endregion
    }
}
