/*
 * Shows the Save Wendy win popup with a formula and total-win text supplied by the caller, then
 * waits for the player to choose one of two buttons.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame332.Rounds.SaveWendy {
	public class FinishWinPopup: SceneBase {
		protected override string ScenePath {
			get { return "bonus/wendy/win/scene.object"; }
		}

		private readonly string _formula;
		private readonly string _totalWin;

		public FinishWinPopup(string formula, string totalWin) {
			_formula = formula;
			_totalWin = totalWin;
		}

		protected override void Init() {
			// Switches the pages to the win view and writes the stored strings into every text
			// object with each id.
			Scene.ById("pages").ToState("win");
			Scene.AllById<TextSceneObject>("formula_text").ChangeText(_formula);
			Scene.AllById<TextSceneObject>("total_win_text").ChangeText(_totalWin);
		}

		public Task<bool> WaitForResult() {
			// The bool comes from the handler built on the back_to_game and share elements.
			var popupHandler = new FinishPopupHandler(Scene, "back_to_game", "share");
			return popupHandler.Result;
		}
	}
}
