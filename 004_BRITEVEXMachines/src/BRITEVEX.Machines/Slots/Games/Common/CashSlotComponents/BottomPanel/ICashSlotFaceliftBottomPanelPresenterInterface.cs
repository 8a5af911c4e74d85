/*
 * Gives access to three bottom panel presenters, for spin/stop, max bet and autospin, each through
 * its own getter.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BottomPanel
{
    public interface ICashSlotFaceliftBottomPanelPresenterInterface
    {
        CashSlotSpinStopPresenter GetSpinStopPresenter();
        
        CashSlotMaxBetPresenter GetMaxBetPresenter();
        
        AutoSpinPresenter GetAutoSpinPresenter();
    }
}
