/*
 * Fills the end-of-bonus popup scene with the formula text, the total win and the solved-games
 * count. It also switches the pages object to a win or lose state, which the constructor picks
 * from isWin. WaitForResult wraps the loaded scene in a FinishPopupHandler bound to the
 * back_to_game and share ids and returns that handler's boolean result task.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame25.Rounds
{
    internal class FinishPopup : SceneBase
    {
        private readonly string _formula;
        private readonly string _totalWin;
        private readonly string _pageState;
        private readonly int _solvedGames;

        protected override string ScenePath => "bonus/win/scene.object";

        public FinishPopup(string formula, string totalWin, bool isWin, int solvedGames)
        {
            _formula = formula;
            _totalWin = totalWin;
            _solvedGames = solvedGames;
            _pageState = isWin ? "win" : "lose";
        }

        protected override void Init()
        {
            Scene.ById("formula_text").ChangeText(_formula);
            Scene.ById("total_win_text").ChangeText(_totalWin);
            Scene.ById("pages").ToState(_pageState);
            Scene.ById("solved_text").ChangeText(_solvedGames);
        }

        public Task<bool> WaitForResult()
        {
            // This needs Scene to be loaded already, because the handler is built on it, and each
            // call creates a new handler.
            var finishHandler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return finishHandler.Result;
        }
    }
}
