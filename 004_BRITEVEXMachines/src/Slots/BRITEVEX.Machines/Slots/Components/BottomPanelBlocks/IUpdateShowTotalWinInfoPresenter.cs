/*
 * Extends the total win presenter with an update driven by a whole SpinResponseEx rather than a
 * raw amount.
 */
using System;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public interface IUpdateShowTotalWinInfoPresenter : IShowTotalWinInfoPresenter, IBottomPanelInfoPresenter, IBottomPanelPresenter, IDisposable
    {
        void UpdateTotalWin(SpinResponseEx spinResponseEx);
    }
}
