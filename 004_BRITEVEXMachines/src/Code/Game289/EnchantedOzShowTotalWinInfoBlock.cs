/*
 * Shows the last spin's win as the total win when spins end, unless any visible reel shows draw
 * index 18; then, as with no response, the total is left unchanged.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    class EnchantedOzShowTotalWinInfoBlock : ShowTotalWinInfoPresenter
    {
        public EnchantedOzShowTotalWinInfoBlock(
            ITotalWinInfoBlock infoBlock,
            IReelStateProvider reelStateProvider,
            IFramePulse framePulse,
            BetManager betManager
        ) : base(
            infoBlock,
            reelStateProvider,
            framePulse,
            betManager
        ) { }


        /// <summary>
        /// The base OnEndSpins is not called, so this method alone decides whether the total is
        /// set.
        /// </summary>
        protected override void OnEndSpins()
        {
            if (_spinResponse != null)
            {
                if (!_spinResponse.ViewReels.Any(r => r.Contains(18)))
                {
                    SetTotalWin(_spinResponse.WinAmount);
                }
            }
        }
    }
}
