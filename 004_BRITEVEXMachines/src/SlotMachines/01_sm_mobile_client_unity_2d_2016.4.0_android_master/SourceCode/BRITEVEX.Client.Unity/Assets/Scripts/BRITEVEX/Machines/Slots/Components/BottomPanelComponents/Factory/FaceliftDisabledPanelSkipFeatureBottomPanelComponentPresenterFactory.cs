/*
 * Default facelift factory with a single change: the spin/stop presenter is
 * DisabledPanelSpinStopPresenter, built from the same arguments as the default SpinStopPresenter.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    class FaceliftDisabledPanelSkipFeatureBottomPanelComponentPresenterFactory : DefaultFaceliftBottomPanelPresenterFactory
    {
        public override IBottomPanelButtonsPresenter CreateSpinStopPresenter()
        {
            return new DisabledPanelSpinStopPresenter(ItemFactory, BottomPanel, BottomPanel, BottomPanelComponent, BottomPanelSounds, MachinesEventAggregator);
        }
    }
}
