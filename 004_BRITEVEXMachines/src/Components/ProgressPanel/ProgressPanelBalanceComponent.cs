/*
 * Credits spin winnings to the balance only when no reel shows the progress-panel trigger icon. It
 * also exposes manual balance changes and an action that adds a response's win later. When the
 * trigger icon is present, the win is credited separately: a caller runs BuildAddBalanceAction or
 * AddBalanceManually at the right moment.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
	internal partial class ProgressPaneldBalanceComponent : BalanceComponent
	{
		private readonly GameSession _gameSession;

		public ProgressPaneldBalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory)
			: base(gameSession, betManager, uiFactory, loadingOverlayFactory)
		{
			_gameSession = gameSession;
		}

		public void AddBalanceManually(double amount)
		{
			AddBalance(amount);
		}

		public void UpdateBalance(double amount)
		{
			SetClientBalance(amount);
		}

		/// <summary>
		/// When any view reel counts as a trigger, the win is held back here, so it is not credited
		/// twice.
		/// </summary>
		protected override void AddBalance(SpinResponseEx current, SpinResponseEx previous)
		{
			if (!current.ViewReels.Any(IsTriggerSingleIconOnReel))
			{
				AddBalance(current.WinAmount);
			}
		}

		/// <summary>
		/// If IconSize is above 1, a reel triggers only when the icon occurs exactly IconSize
		/// times. For example, with IconSize 2 and IconIndex 5, the reel [5,5,3] triggers and
		/// [5,3,3] does not. Otherwise, one occurrence of the icon is enough.
		/// </summary>
		protected virtual bool IsTriggerSingleIconOnReel(List<int> reel)
		{
				// to work with multiple symbols
				if (ProgressPanelConstants.IconSize > 1)
				{
					return ProgressPanelConstants.IconSize == reel.Count(iconIndex => iconIndex == ProgressPanelConstants.IconIndex);
				}

				return reel.Contains(ProgressPanelConstants.IconIndex);
		}

		public AbstractIntervalAction BuildAddBalanceAction(SpinResponseEx response)
		{
			// Wraps the credit in a FuncAction, so it happens when the action plan runs this step
			// rather than when the action is built.
			return new FuncAction((() => { AddBalance(response.WinAmount); }), true);
		}
	}
}
