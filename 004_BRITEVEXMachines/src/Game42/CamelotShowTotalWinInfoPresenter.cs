/*
 * Shows a running total-win amount across regular free spins. CamelotUtils.IsRegularFreespins is a
 * static flag shared outside this class. StartFreeSpins or InitFromResponse sets it, and
 * EndFreeSpins or a new instance clears it. While it is set, spin requests skip base handling, and
 * each spin end adds that spin's line wins to Amount and displays it.
 */
using Evtero;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
	class CamelotShowTotalWinInfoPresenter : ShowTotalWinInfoPresenter
	{
		/// <summary>
		/// Running total of line wins in the current regular free-spin run.
		/// </summary>
		internal double Amount;

		public CamelotShowTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, IFramePulse framePulse, BetManager betManager)
			: base(infoBlock, reelStateProvider, framePulse, betManager)
		{
			CamelotUtils.IsRegularFreespins = false;
		}

		protected override void OnSpinRequest()
		{
			if (CamelotUtils.IsRegularFreespins)
				return;
			base.OnSpinRequest();
		}

		internal void StartFreeSpins()
		{
			SetTotalWin(0);
			Amount = 0;
			CamelotUtils.IsRegularFreespins = true;
		}

		internal void EndFreeSpins()
		{
			CamelotUtils.IsRegularFreespins = false;
		}

		protected override void OnEndSpins()
		{
			if (CamelotUtils.IsRegularFreespins)
			{
				// If Amount is 20 and this spin's lines won 5 and 10, the total shown becomes 35.
				Amount += _spinResponse.WinLines.Sum(p => p.WinAmount);
				SetTotalWin(Amount);
			}
			else
			{
				base.OnEndSpins();
			}
		}

		internal void InitFromResponse(SpinResponseEx response)
		{
			_spinResponse = response;
			// Restoring turns on accumulation only when some free spins are not gift spins; 10
			// free spins with 10 gift spins leaves the flag unchanged.
			if (response != null && response.FreeSpins.Count > 0 && response.FreeSpins.Count != response.GiftFreeSpins)
			{
				CamelotUtils.IsRegularFreespins = true;
				// The gift win is removed so only regular spin wins are counted; FreeSpinsAmount
				// 300 with a gift win of 50 starts Amount at 250.
				Amount = _spinResponse.FreeSpinsAmount - (response.GiftFreeSpins > 0 ? response.AsNre().spinResult.giftFreeSpinsWin : 0 );
				SetTotalWin(Amount);
			}
		}

		/// <summary>
		/// Left empty, so ending free spins runs no base behaviour here.
		/// </summary>
		protected override void OnEndFreespins() { }
	}
}
