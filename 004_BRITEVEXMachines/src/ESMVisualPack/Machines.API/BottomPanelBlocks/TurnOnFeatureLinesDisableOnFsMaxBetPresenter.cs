using SYDENOR.Common.Utils;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    /// <summary>
    /// Pressing max bet also switches on the Lines feature in the bet manager before the usual
    /// max-bet handling of the presenter, which is disabled during free spins.
    /// </summary>
    public class TurnOnFeatureLinesDisableOnFsMaxBetPresenter : DisableOnFsMaxBetPresenter
    {
        private readonly BetManager _betManager;

        public TurnOnFeatureLinesDisableOnFsMaxBetPresenter(BottomPanelItemFactory factory, IMaxBetButton maxBet, MaxBetTooltipBlock tooltip, IReelStateProvider reelStateProvider, BetManager betManager, IPropertyProvider propertyProvider, BottomPanelSounds bottomPanelSounds, MachinesEventAggregator eventAggregator) : 
            base(factory, maxBet, tooltip, reelStateProvider, betManager, propertyProvider, bottomPanelSounds, eventAggregator)
        {
            _betManager = betManager;
        }

        protected override void MaxBetOnMaxBetClick()
        {
            // The bitwise OR keeps every feature that is already supported. The flag is set before
            // the base call so that it is already in place when the base handling runs.
            _betManager.SupportedFeatures |= BRITEVEX.Machines.Features.Lines;
            base.MaxBetOnMaxBetClick();
        }
    }
}
