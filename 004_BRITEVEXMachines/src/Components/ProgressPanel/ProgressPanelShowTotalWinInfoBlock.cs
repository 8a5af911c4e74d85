/*
 * Shows the spin's total win on the bottom-panel block when spins end, unless the last spin
 * response shows the progress-panel icon.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using Evtero;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
	internal class ProgressPanelShowTotalWinInfoBlock : Components.BottomPanelBlocks.ShowTotalWinInfoPresenter
	{
		public ProgressPanelShowTotalWinInfoBlock(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, IFramePulse framePulse, BetManager betManager)
			: base(infoBlock, reelStateProvider, framePulse, betManager)
		{
		}

		protected override void OnEndSpins()
		{
			if (_spinResponse != null)
			{
				// Any single occurrence of IconIndex on any reel suppresses the total. This
				// differs from the balance component, which counts occurrences when IconSize is
				// above 1.
				if (!_spinResponse.ViewReels.Any(r => { return r.Contains(ProgressPanelConstants.IconIndex); }))
				{
					SetTotalWin(_spinResponse.WinAmount);
				}
			}
		}
	}
}
