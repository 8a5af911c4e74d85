/*
 * A spin/stop presenter that, at the end of spins, raises events to disable both the cheat area
 * and the bottom panel before running the base end-of-spins handling.
 */
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class DisabledPanelSpinStopPresenter : SpinStopPresenter
    {
        public DisabledPanelSpinStopPresenter(BottomPanelItemFactory factory, ISpinButton spinButton, IStopButton stopButton,
            IReelStateProvider reelStateProvider, BottomPanelSounds bottomPanelSounds, MachinesEventAggregator eventAggregator)
            :base(factory, spinButton, stopButton, reelStateProvider, bottomPanelSounds, eventAggregator)
        {
        }

        protected override void OnEndSpins()
        {
            // Both disable events are raised before the base handling, so they are out before
            // anything the base does at the end of spins.
            DisableBottomPanel();
            base.OnEndSpins();
        }

        private void DisableBottomPanel()
        {
            EventAggregator.DisableCheatArea.Raise();
            EventAggregator.DisableBottomPanel.Raise();
        }
    }
}
