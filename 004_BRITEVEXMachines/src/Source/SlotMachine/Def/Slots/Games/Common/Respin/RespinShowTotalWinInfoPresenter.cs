/*
 * Total-win presenter for respins. The bottom panel stores the current response in the inherited
 * _spinResponse through SetResponse. A spin request made while that response is a respin skips the
 * base handling, so the running total is not touched. When spins end, the presenter shows the
 * larger of the normal and the collapsing win.
 */
#region using

using System;
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Common.Respin
{
    internal class RespinShowTotalWinInfoPresenter : ShowTotalWinInfoPresenter
    {
        public RespinShowTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, IFramePulse framePulse, BetManager betManager) : base(infoBlock, reelStateProvider, framePulse, betManager)
        {
        }

        internal void SetResponse(SpinResponseEx response)
        {
            _spinResponse = response;
        }

        protected override void OnSpinRequest()
        {
            // With no stored response, or a response that is not a respin, the base request
            // handling runs as usual.
            if (_spinResponse != null && RespinUtils.IsRespin(_spinResponse))
            {
                return;
            }
            base.OnSpinRequest();
        }

        protected override void OnEndSpins()
        {
            if (_spinResponse != null)
            {
                // Example: WinAmount 40 and CollapsingWinAmount 120 show 120. The base OnEndSpins
                // is not called, and nothing is shown while no response is stored.
                SetTotalWin(Math.Max(_spinResponse.WinAmount, _spinResponse.CollapsingWinAmount));
            }
        }
    }
}
