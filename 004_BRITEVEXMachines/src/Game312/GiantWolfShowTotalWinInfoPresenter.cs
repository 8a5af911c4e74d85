/*
 * Shows the finished spin's win in the bottom total-win block. While the FreeSpins flag is set and
 * the response carries a positive free-spin multiplier, the amount is divided by that multiplier,
 * so only the base-game part is shown.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public class GiantWolfShowTotalWinInfoPresenter : ShowTotalWinInfoPresenter
    {
        /// <summary>
        /// When false, OnEndSpins shows WinAmount unchanged, whatever multiplier the response
        /// carries.
        /// </summary>
        internal bool FreeSpins;

        public GiantWolfShowTotalWinInfoPresenter(
            ITotalWinInfoBlock infoBlock,
            IReelStateProvider reelStateProvider,
            IFramePulse framePulse,
            BetManager betManager)
            : base(infoBlock, reelStateProvider, framePulse, betManager)
        {
        }

        /// <summary>
        /// Вместо полной суммы выводит только сумму основной игры
        /// </summary>
        protected override void OnEndSpins()
        {
            // If no spin response has been stored, the block keeps its current value.
            if (_spinResponse != null)
            {
                // The greater-than-zero check keeps a zero multiplier out of the division. For
                // example, in free spins WinAmount 300 with multiplier 3 shows 100.
                SetTotalWin(FreeSpins && _spinResponse.FreeSpinsMultiplier > 0
                    ? _spinResponse.WinAmount/_spinResponse.FreeSpinsMultiplier
                    : _spinResponse.WinAmount);
            }
        }
    }
}
