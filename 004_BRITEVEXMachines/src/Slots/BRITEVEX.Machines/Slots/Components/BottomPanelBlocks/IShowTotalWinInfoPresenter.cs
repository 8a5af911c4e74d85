/*
 * Bottom panel total win display contract: add a delta, set a value directly or during recovery,
 * and swap in a free spins win calculator.
 */
using System;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public interface IShowTotalWinInfoPresenter : IBottomPanelInfoPresenter, IBottomPanelPresenter, IDisposable
    {
        void AddTotalWin(double delta);

        void SetRecoveryTotalWin(double value, bool isFractional = true);

        void SetTotalWin(double value);

        /// <summary>
        /// Returns the concrete ShowTotalWinInfoPresenter rather than the interface, so the call
        /// can be chained.
        /// </summary>
        ShowTotalWinInfoPresenter SetFreeSpinsWinAmountCalculator(Func<SpinResponseEx, double> winAmountCalculator);
    }
}
