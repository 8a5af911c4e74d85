/*
 * Sets the total-win display when spins end, using the last stored spin response; if no response
 * is stored, nothing is set.
 */
using System;
using Evtero;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    class PeterPanShowTotalWinInfoPresenter : ShowTotalWinInfoPresenter
    {
        internal double Amount;
        public PeterPanShowTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider,
            IFramePulse framePulse, BetManager betManager)
            : base(infoBlock, reelStateProvider, framePulse, betManager)
        {
        }

        protected override void OnEndSpins()
        {
            if (null != _spinResponse)
            {
                if (PeterPanConstants.MermaidFreeSpinsIds.Contains(_spinResponse.FreeSpinModeId))
                {
                    // Mermaid modes show the win with the free-spin multiplier removed. For
                    // example, a WinAmount of 300 with multiplier 3 shows 100.
                    SetTotalWin(_spinResponse.WinAmount/_spinResponse.FreeSpinsMultiplier);
                }
                else
                {
                    SetTotalWin(_spinResponse.WinAmount);
                }
            }
        }
    }
}
