/*
 * Extends the max bet presenter so the button is enabled again after a spin only when that spin
 * had no win lines and no free spins. The latest spin response is stored from the reel state's
 * SpinResponse event or from SetSpinResponse, and the OnEndSpins override reads it.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class MaxBetSkipPresenter : MaxBetPresenter
    {
        private SpinResponseEx _currentResponse;
        /// <summary>
        /// A separate reference is kept because the base class field is private. It is needed to
        /// unsubscribe in Dispose.
        /// </summary>
        private IReelStateProvider _reelStateProvider;

        public MaxBetSkipPresenter(BottomPanelItemFactory factory,
            IMaxBetButton maxBet,
            MaxBetTooltipBlock tooltip,
            IReelStateProvider reelStateProvider,
            BetManager betManager,
            BRITEVEX.Contracts.Property.IPropertyProvider gameSession,
            BottomPanelSounds bottomPanelSounds,
            MachinesEventAggregator eventAggregator) : base(factory, maxBet, tooltip, reelStateProvider, betManager, gameSession, bottomPanelSounds, eventAggregator)
        {
            _reelStateProvider = reelStateProvider;
            _reelStateProvider.SpinResponse += OnSpinResponse;
        }

        public override void Dispose()
        {
            _reelStateProvider.SpinResponse -= OnSpinResponse;
            base.Dispose();
        }

        protected void OnSpinResponse(SpinResponseEx spinResponseEx)
        {
            _currentResponse = spinResponseEx;
        }

        /// <summary>
        /// Lets outside code supply a response, for example when no SpinResponse event will be
        /// raised.
        /// </summary>
        public void SetSpinResponse(SpinResponseEx spinResponseEx)
        {
            OnSpinResponse(spinResponseEx);
        }

        protected internal override void OnEndSpins()
        {
            // Until a response has been received, the end of a spin leaves the item disabled.
            if (_currentResponse == null)
            {
                return;
            }

            // A winning spin keeps the item disabled, as does a spin with free spins below. Only a
            // spin with 0 win lines and 0 free spins enables it.
            if (_currentResponse.WinLines.Count > 0)
            {
                return;
            }

            if (_currentResponse.FreeSpins.Count > 0)
            {
                return;
            }

            Item.Enable();
        }
    }
}
