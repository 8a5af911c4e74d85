/*
 * Win popup scene. During Init it switches the pages element to a small-win or big-win state and
 * writes the formula and total-win strings into every listed text element. It then sets up the
 * share checkbox and runs an optional custom init callback. WaitForResult wraps the scene in a
 * FinishPopupHandler bound to the back button and share checkbox and returns that handler's task.
 * The scene path and element ids default to the standard bonus win scene.
 */
using System;
using System.Threading.Tasks;
using Evtero.SceneV2.Widgets;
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
		protected readonly WinType _pageState;
		private readonly string _formula;
		private readonly string _totalWin;
		private readonly string _scenePath = "bonus/win/scene.object";
		private readonly bool? _machinePopupSharingEnabled;
		private readonly Action<SceneBase> _customInitAction;
		private readonly bool _hasShare = true;

		/// <summary>
		/// This constructor leaves the sharing flag null, so Init never looks up or changes the
		/// share checkbox.
		/// </summary>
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

		public FinishPopupBase(string formula, string totalWin, string[] totalWinIdIds, string[] formulaTextIdIds, bool machinePopupSharingEnabled,
			WinType winType = WinType.None, string backButtonId = "btn_backToGame", string shareCheckBoxId = "ckx_share",
			string scenePath = "bonus/win/scene.object", Action<SceneBase> customInitAction = null, bool hasShare = true)
			: this(formula, totalWin, totalWinIdIds, formulaTextIdIds, winType, backButtonId, shareCheckBoxId)
		{
			_scenePath = scenePath;
			_machinePopupSharingEnabled = machinePopupSharingEnabled;
			_customInitAction = customInitAction;
			_hasShare = hasShare;
		}

		/// <summary>
		/// Accepts the machine-wide win type and maps it through ToPage to the popup's page type.
		/// </summary>
		public FinishPopupBase(string formula, string totalWin, string[] totalWinIdIds, string[] formulaTextIdIds, bool machinePopupSharingEnabled,
			BRITEVEX.Machines.WinType winType, string backButtonId = "btn_backToGame", string shareCheckBoxId = "ckx_share",
			string scenePath = "bonus/win/scene.object", Action<SceneBase> customInitAction = null, bool hasShare = true)
			: this(formula, totalWin, totalWinIdIds, formulaTextIdIds, machinePopupSharingEnabled, ToPage(winType), backButtonId,
				shareCheckBoxId, scenePath, customInitAction, hasShare)
		{
		}

		/// <summary>
		/// BigWin, BigWinAndDust and MegaWin all show the big-win page, and Normal shows the
		/// small-win page. Any other value maps to None, which leaves the pages element in its
		/// default state.
		/// </summary>
		private static WinType ToPage(BRITEVEX.Machines.WinType winType)
		{
			switch (winType)
			{
				case BRITEVEX.Machines.WinType.BigWin:
				case BRITEVEX.Machines.WinType.BigWinAndDust:
				case BRITEVEX.Machines.WinType.MegaWin:
					return WinType.BigWin;
				case BRITEVEX.Machines.WinType.Normal:
					return WinType.SmallWin;
				default:
					return WinType.None;
			}
		}

		protected override string ScenePath
		{
			get
			{
				return _scenePath;
			}
		}

		protected override void Init()
		{
			InitPageState();

			foreach (var formulaTextId in _formulaTextIds)
			{
				Scene.ById(formulaTextId).ChangeText(_formula);
			}

			foreach (var totalWinId in _totalWinIds)
			{
				Scene.ById(totalWinId).ChangeText(_totalWin);
			}

			// When sharing is configured, the box starts checked only if both hasShare and the
			// machine flag are true. When hasShare is false, the box is also hidden. A null result
			// from FindById skips this step.
			var shareBox = _machinePopupSharingEnabled.HasValue ? Scene.FindById<CheckBox>(_shareCheckBoxId) : null;
			if (shareBox != null)
			{
				shareBox.Down = _hasShare && _machinePopupSharingEnabled.Value;
				if (!_hasShare)
					shareBox.Visible = false;
			}

			if (_customInitAction != null)
				_customInitAction(this);
		}

		protected virtual void InitPageState()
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
		}

		public Task<bool> WaitForResult()
		{			
			var popupHandler = new FinishPopupHandler(Scene, _backButtonId, _shareCheckBoxId);
			return popupHandler.Result;
		}
	}
}
