/*
 * Shows a result popup: Init sets the pages state and fills the formula and total texts from the
 * constructor values, and WaitForResult returns a task from a handler bound to the scene.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame321.Rounds
{
	public class FinishPopup : SceneBase
	{
		private readonly string _formula;
		private readonly string _totalWin;
		private readonly bool _isBigWin;

		protected override string ScenePath
		{
			get
			{
				return "bonus/win/scene.object";
			}
		}

		public FinishPopup(string formula, string totalWin, bool isBigWin)
		{
			_formula = formula;
			_totalWin = totalWin;
			_isBigWin = isBigWin;
		}

		protected override void Init()
		{
			// Any result that is not a big win shows the "lose" page, so smaller wins use it too.
			Scene.ById((FastString)"pages").ToState((FastString)(_isBigWin ? "win" : "lose"));
			Scene.AllById<TextSceneObject>((FastString)string.Format("formula_text{0}", string.Empty)).ChangeText(_formula);
			Scene.AllById<TextSceneObject>((FastString)"total_win_text").ChangeText(_totalWin);
		}

		public Task<bool> WaitForResult()
		{
			// The handler is given the "back_to_game" and "share" ids, and its Result task is what
			// callers await.
			FinishPopupHandler finishPopupHandler = new FinishPopupHandler(Scene, "back_to_game", "share");
			return finishPopupHandler.Result;
		}
	}
}
