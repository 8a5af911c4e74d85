/*
 * Shows the win scene with its formula and total texts filled in and its pages object set to the
 * win or lose state. The constructor captures these values, and Init applies them to the scene.
 * WaitForResult then returns a bool task from FinishPopupHandler, which watches the back_to_game
 * and share objects.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using SyncPclStorage.Interfaces;

namespace BRITEVEX.Machines.MiniGames.MiniGame330.Rounds
{
	internal class FinishPopup :SceneBase
	{
		protected override string ScenePath { get { return "bonus/win/scene.object"; } }

		private string _formula;
		private string _totalWin;
		private string _pageState;

		public FinishPopup(string formula, string totalWin, bool isWin)
		{
			_formula = formula;
			_totalWin = totalWin;
			_pageState = isWin ? "win" : "lose";
		}

		protected override void Init()
		{
			Scene.ById("formula_text").ChangeText(_formula);
			Scene.ById("total_win_text").ChangeText(_totalWin);
			Scene.ById("pages").ToState(_pageState);
		}

		public Task<bool> WaitForResult()
		{
			var resultSource = new FinishPopupHandler(Scene, "back_to_game", "share");
			return resultSource.Result;
		}
	}
}
