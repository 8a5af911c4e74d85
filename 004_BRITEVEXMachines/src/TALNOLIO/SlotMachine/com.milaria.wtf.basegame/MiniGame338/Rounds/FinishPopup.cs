/*
 * Shows the final win popup. Four preformatted strings are passed in and written to the scene's
 * text objects on Init. WaitForResult then waits on the back-to-game and share controls.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame338.Rounds
{
    internal class FinishPopup : SceneBase
    {
        readonly string _gameWin;
        readonly string _bonusWin;
        readonly string _bonusMultiplier;
        readonly string _totalWin;

        protected override string ScenePath => "bonus/win/scene.object";

        /// <summary>
        /// Values are stored as given and shown verbatim; no formatting happens here.
        /// </summary>
        public FinishPopup(string gameWin, string bonusWin, string bonusMultiplier, string totalWin)
        {
            _gameWin = gameWin;
            _bonusWin = bonusWin;
            _bonusMultiplier = bonusMultiplier;
            _totalWin = totalWin;
        }

        protected override void Init()
        {
            Scene.ById("total_win_text").ChangeText(_totalWin);
            Scene.ById("game_win").ChangeText(_gameWin);
            Scene.ById("bonus_win").ChangeText(_bonusWin);
            // Only the multiplier gets a prefix: "3" is shown as "X3".
            Scene.ById("bonus_multiplier").ChangeText("X" + _bonusMultiplier);
        }

        public Task<bool> WaitForResult()
        {
            // The returned task completes through FinishPopupHandler, which watches the
            // back_to_game and share objects.
            var handler = new FinishPopupHandler(Scene, "back_to_game", "share");
            return handler.Result;
        }
    }
}
