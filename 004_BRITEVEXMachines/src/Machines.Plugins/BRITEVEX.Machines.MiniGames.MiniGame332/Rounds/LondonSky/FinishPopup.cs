/*
 * Final win popup of the London Sky round. It loads its scene from a fixed path, switches the
 * pages element to the win state, and fills every formula text and every total win text with the
 * strings given to the constructor. WaitForResult hands the back-to-game and share buttons to a
 * handler and returns that handler's boolean result task.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.LondonSky {
	public class FinishPopup : SceneBase {
		protected override string ScenePath {
			get { return Constants.LondonWinScene_Path; }
		}

		private readonly string _formula;
		private readonly string _totalWin;

		public FinishPopup(string formula, string totalWin) {
			_formula = formula;
			_totalWin = totalWin;
		}

		protected override void Init() {
			Scene.ById(Constants.LondonWinScene_PagesId).ToState(Constants.LondonWinScene_Pages_WinState);
			Scene.AllById<TextSceneObject>(Constants.LondonWinScene_Pages_FormulaTextId).ChangeText(_formula);
			Scene.AllById<TextSceneObject>(Constants.LondonWinScene_Pages_TotalWinTextId).ChangeText(_totalWin);
		}

		public Task<bool> WaitForResult() {
			var popupHandler = new FinishPopupHandler(Scene, Constants.LondonWinScene_Pages_BackToGameId, Constants.LondonWinScene_Pages_ShareId);
			return popupHandler.Result;
		}
	}
}
