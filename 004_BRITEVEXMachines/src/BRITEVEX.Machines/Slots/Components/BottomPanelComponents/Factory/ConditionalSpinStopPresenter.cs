/*
 * A spin/stop presenter that remembers the most recent spin response. At the end of spins it skips
 * the base handling whenever the supplied condition returns true for that response.
 */
using System;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class ConditionalSpinStopPresenter : SpinStopPresenter
    {
        private readonly Func<SpinResponseEx, bool> _endSpinsConditionSource;
        private SpinResponseEx _spinResponseEx;

        public ConditionalSpinStopPresenter(BottomPanelItemFactory factory, ISpinButton spinButton, IStopButton stopButton, IReelStateProvider reelStateProvider, BottomPanelSounds bottomPanelSounds, MachinesEventAggregator eventAggregator, Func<SpinResponseEx, bool> endSpinsConditionSource) : base(factory, spinButton, stopButton, reelStateProvider, bottomPanelSounds, eventAggregator)
        {
            _endSpinsConditionSource = endSpinsConditionSource;
        }

        protected override void OnSpinResponse(SpinResponseEx spinResponseEx)
        {
            // The response is stored before the base handles it, so it is already set when
            // OnEndSpins checks the condition.
            _spinResponseEx = spinResponseEx;
            base.OnSpinResponse(spinResponseEx);
        }

        protected override void OnEndSpins()
        {
            // Until the first response arrives the stored response is null, so the condition
            // delegate must accept null. A true result leaves the base end-of-spin handling
            // undone.
            if (!_endSpinsConditionSource(_spinResponseEx))
                base.OnEndSpins();
        }
    }
}
