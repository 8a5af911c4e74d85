/*
 * Max-bet presenter that keeps the button disabled at the end of spins while a configured feature
 * is available or free spins are running. Before the base max-bet handling, it adds the Lines flag
 * to the bet manager's supported features. Its state comes from SetFeaturesEventDto and from the
 * free-spin start and end overrides.
 */
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BottomPanel
{
    public class CashSlotMaxBetPresenter : MaxBetPresenter
    {
        /// <summary>
        /// Latest feature DTO, supplied by the bottom panel component through SetFeaturesEventDto.
        /// </summary>
        private FeaturesEventDto _featuresEventDto;
        private readonly BetManager _betManager;
        private string[] _featureIds;
        /// <summary>
        /// Set on free-spin start and cleared on free-spin end; it keeps max bet disabled between
        /// those points.
        /// </summary>
        private bool _isFreeSpins;

        public CashSlotMaxBetPresenter(BottomPanelItemFactory factory, IMaxBetButton maxBet, MaxBetTooltipBlock tooltip, IReelStateProvider reelStateProvider, BetManager betManager, IPropertyProvider propertyProvider, BottomPanelSounds bottomPanelSounds, MachinesEventAggregator eventAggregator) : base(factory, maxBet, tooltip, reelStateProvider, betManager, propertyProvider, bottomPanelSounds, eventAggregator)
        {
            _betManager = betManager;
        }

        public CashSlotMaxBetPresenter WithFeaturesToImplementCustomBehaviour(string[] featureIds)
        {
            _featureIds = featureIds;

            return this;
        }

        public void SetFeaturesEventDto(FeaturesEventDto featuresEventDto)
        {
            _featuresEventDto = featuresEventDto;
        }

        protected internal override void OnEndSpins()
        {
            // If any id from WithFeaturesToImplementCustomBehaviour is available, or free spins
            // are running, the button is disabled and the base end-of-spins handling is skipped.
            if (_featuresEventDto.IsAnyFeatureAvailable(_featureIds) || _isFreeSpins)
            {
                Item.Disable();
                return;
            }

            base.OnEndSpins();
        }

        protected override void MaxBetOnMaxBetClick()
        {
            // The bitwise OR adds Lines to the existing flags without clearing any of them.
            _betManager.SupportedFeatures |= BRITEVEX.Machines.Features.Lines;
            base.MaxBetOnMaxBetClick();
        }

        protected override void OnStartFreeSpins()
        {
            _isFreeSpins = true;
            base.OnStartFreeSpins();
        }

        protected override void EndFreeSpins()
        {
            _isFreeSpins = false;
            // Re-enables the button before the base ends free spins, because OnEndSpins kept it
            // disabled during them.
            Item.Enable();
            base.EndFreeSpins();
        }
    }
}
