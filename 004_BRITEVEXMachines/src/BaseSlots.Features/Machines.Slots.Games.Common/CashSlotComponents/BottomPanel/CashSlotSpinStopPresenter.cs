/*
 * Spin/stop presenter that, while any configured feature is available in the latest feature DTO,
 * disables itself at the end of spins and skips the base idle handling. EnableSpin lets the bottom
 * panel component turn it back on when the "EnableMaxBetSpin" event arrives.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature.PersonalJackpots;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BottomPanel
{
    public class CashSlotSpinStopPresenter : SpinStopPresenter
    {
        private FeaturesEventDto _featuresEventDto;
        private string[] _featureIds;

        public CashSlotSpinStopPresenter(BottomPanelItemFactory factory, ISpinButton spinButton, IStopButton stopButton, IReelStateProvider reelStateProvider, BottomPanelSounds bottomPanelSounds, MachinesEventAggregator eventAggregator) : base(factory, spinButton, stopButton, reelStateProvider, bottomPanelSounds, eventAggregator)
        {
        }

        public CashSlotSpinStopPresenter WithFeaturesToImplementCustomBehaviour(string[] featureIds)
        {
            _featureIds = featureIds;

            return this;
        }

        public void SetFeaturesEventDto(FeaturesEventDto featuresEventDto)
        {
            _featuresEventDto = featuresEventDto;
        }

        protected override void OnEndSpins()
        {
            // When a configured feature is available, the button is disabled and the base
            // end-of-spins logic does not run.
            if (_featuresEventDto.IsAnyFeatureAvailable(_featureIds))
            {
                Disable(true);
                return;
            }

            base.OnEndSpins();
        }

        protected override void OnStartIdle()
        {
            // The base idle handling, which runs only when no configured feature is available, is
            // skipped while a feature is pending.
            if (!_featuresEventDto.IsAnyFeatureAvailable(_featureIds))
                base.OnStartIdle();
        }

        public void EnableSpin()
        {
            Enable(true);
        }
    }
}
