/*
 * When spins end, shows the stored response's win amount as the total win. It does this only if no
 * view-reel value exceeds 16. If the response is null, or any such value is present, the total win
 * is left unchanged here.
 */
namespace BRITEVEX.Machines.Slots.Games.Game320
{
    using System.Linq;

    using ReelsEngine.BaseGame;


    using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
    using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
    using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

    using Evtero;
    internal class MagicTrixieTotalWinInfoBlock : ShowTotalWinInfoPresenter
    {
        public MagicTrixieTotalWinInfoBlock(
          ITotalWinInfoBlock infoBlock,
          IReelStateProvider reelStateProvider,
          IFramePulse framePulse,
          BetManager betManager)
              : base(infoBlock, reelStateProvider, framePulse, betManager)
        {
        }
        protected override void OnEndSpins()
        {
            if (this._spinResponse != null)
            {
                // Spins with values above 16 are skipped, because the secret-icon reveal
                // dispatches their win amount after it finishes.
                if (!this._spinResponse.ViewReels.Any(reel => reel.Any(icon => icon > 16)))
                {
                    this.SetTotalWin(this._spinResponse.WinAmount);
                }
            }
        }

    }
}
