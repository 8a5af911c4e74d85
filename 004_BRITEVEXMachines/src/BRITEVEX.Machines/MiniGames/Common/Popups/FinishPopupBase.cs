using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.Common.Popups
{
	public class FinishPopupBase : SceneBase
	{
		private readonly string _backButtonId;
		private readonly string _shareCheckBoxId;
		private readonly string[] _formulaTextIds;
		private readonly string[] _totalWinIds;
		private readonly WinType _pageState;
		private readonly string _formula;
		private readonly string _totalWin;

		public FinishPopupBase(string formula, string totalWin, string[] totalWinIdIds, string[] formulaTextIdIds,  WinType winType = WinType.None, string backButtonId = "btn_backToGame", string shareCheckBoxId = "ckx_share")
		{
			_formulaTextIds = formulaTextIdIds;
			_totalWinIds = totalWinIdIds;
			_formula = formula;
			_totalWin = totalWin;
			_pageState = winType;
			_backButtonId = backButtonId;
			_shareCheckBoxId = shareCheckBoxId;
		}

		protected override string ScenePath
		{
			get
			{
				return "bonus/win/scene.object";
			}
		}

		protected override void Init()
		{
			switch (_pageState)
			{
				case WinType.SmallWin:
					Scene.ById("pages").ToState("small_win");
					break;
				case WinType.BigWin:
					Scene.ById("pages").ToState("big_win");
					break;
			}

			foreach (var formulaTextId in _formulaTextIds)
			{
				Scene.ById(formulaTextId).ChangeText(_formula);
			}

			foreach (var totalWinId in _totalWinIds)
			{
				Scene.ById(totalWinId).ChangeText(_totalWin);
			}
		}

		public Task<bool> WaitForResult()
		{			
			var popupHandler = new FinishPopupHandler(Scene, _backButtonId, _shareCheckBoxId);
			return popupHandler.Result;
		}
	}
}
