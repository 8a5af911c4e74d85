/*
 * Shows the end-of-bonus result popup. The constructor takes an already formatted formula and
 * total-win string plus two flags, Init writes them into the loaded scene, and WaitForResult hands
 * back the task of a handler that watches the "back_to_game" and "share" objects.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame269.Rounds
{
    public class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly bool _isBigWin;
        private readonly bool _isLastRound;

        protected override string ScenePath
        {
            get { return "bonus/win/scene.object"; }
        }

        public FinishPopup( string formula, string totalWin, bool isBigWin, bool isLastRound )
        {
            _formula = formula;
            _totalWin = totalWin;
            _isBigWin = isBigWin;
            _isLastRound = isLastRound;
        }

        protected override void Init()
        {
            // Formatting with an empty string gives the id "formula_text", and every text object
            // with that id receives the formula.
            Scene.AllById< TextSceneObject >( string.Format( "formula_text{0}", string.Empty ) ).ChangeText( _formula );
            Scene.AllById< TextSceneObject >( "total_win_text" ).ChangeText( _totalWin );
            // The big-win flag picks the page state and the last-round flag picks the sound state,
            // each independently of the other.
            Scene.ById( "pages" ).ToState( _isBigWin ? "win" : "lose" );
            Scene.ById( "sound" ).ToState( _isLastRound ? "win" : "lose" );
        }

        public Task< bool > WaitForResult()
        {
            // Each call builds a new handler on the current scene.
            var finishPopupHandler = new FinishPopupHandler( Scene, "back_to_game", "share" );
            return finishPopupHandler.Result;
        }
    }
}
