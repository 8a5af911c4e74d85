/*
 * A popup whose scene path, formula text and total-win text all come from its constructor. Init
 * writes the two texts into the scene, and WaitForResult hands the scene to a handler that watches
 * the back_to_game and share objects.
 */
using System.Threading.Tasks;
using Evtero.Scene.Core;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame45.Rounds
{
	internal class FinishPopup : SceneBase
	{
		private readonly string _path;
		private readonly string _formula;
		private readonly string _totalWin;

		protected override string ScenePath
		{
			get { return _path; }
		}

		public FinishPopup(string path, string formula, string totalWin)
		{
			_path = path;
			_formula = formula;
			_totalWin = totalWin;
		}

		protected override void Init()
		{
			Scene.ById("formula_text").ChangeText(_formula);
			Scene.ById("total_win_text").ChangeText(_totalWin);
		}

		public Task<bool> WaitForResult()
		{
			// Each call builds a new handler over the same two ids.
			var tcs = new FinishPopupHandler(Scene, "back_to_game", "share");
			return tcs.Result;
		}
	}
}
