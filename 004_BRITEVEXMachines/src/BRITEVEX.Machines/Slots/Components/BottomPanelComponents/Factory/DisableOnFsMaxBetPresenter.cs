/*
 * A conditional max-bet presenter that skips the base end-of-spins max-bet handling whenever the
 * last spin response says the next spin will be a free spin.
 */
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class DisableOnFsMaxBetPresenter : ConditionalMaxBetPresenter
    {
        public DisableOnFsMaxBetPresenter(BottomPanelItemFactory factory, IMaxBetButton maxBet, MaxBetTooltipBlock tooltip, IReelStateProvider reelStateProvider, BetManager betManager, IPropertyProvider propertyProvider, BottomPanelSounds bottomPanelSounds, MachinesEventAggregator eventAggregator) : base(factory, maxBet, tooltip, reelStateProvider, betManager, propertyProvider, bottomPanelSounds, eventAggregator, GetEndSpinCondition)
        {
        }

        /// <summary>
        /// This receives the response stored by ConditionalMaxBetPresenter. That response is null
        /// before the first spin response arrives, and reading Spin from it needs a non-null
        /// response.
        /// </summary>
        private static bool GetEndSpinCondition(SpinResponseEx spinResponseEx)
        {
            return spinResponseEx.Spin.NextSpinWillBeFreeSpin;
        }
    }
}
