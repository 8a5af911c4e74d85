/*
 * Shows the end-of-game popup, fills in the formula and total-win texts, and switches its "pages"
 * element to a win or lose state. WaitForResult then yields a bool through a handler bound to two
 * buttons.
 */
using System.Threading.Tasks;
using Evtero;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame29.Rounds
{
	public class FinishPopup : SceneBase
	{
		private readonly string _formula;
		private readonly string _totalWin;
		private readonly bool _isWin;

		protected override string ScenePath => "bonus/win/scene.object";

		public FinishPopup(string formula, string totalWin, bool isWin)
		{
			_formula = formula;
			_totalWin = totalWin;
			_isWin = isWin;
		}

		protected override void Init()
		{
			Scene.ById((FastString)"formula_text").ChangeText(_formula);
			Scene.ById((FastString)"total_win_text").ChangeText(_totalWin);
			// A true _isWin selects the "win" state; otherwise "lose".
			Scene.ById((FastString)"pages").ToState((FastString)(_isWin ? "win" : "lose"));
		}

		public Task<bool> WaitForResult()
		{
			// MiniGame passes the returned bool on as the free-play flag of its Result.
			var winHandler = new FinishPopupHandler(Scene, "back_to_game", "share");
			return winHandler.Result;
		}
	}
}
