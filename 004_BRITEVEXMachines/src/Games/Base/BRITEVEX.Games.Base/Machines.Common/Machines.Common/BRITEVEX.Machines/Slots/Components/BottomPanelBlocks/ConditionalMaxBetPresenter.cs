/*
 * A max-bet presenter that keeps the latest spin response from the reel state provider. At the end
 * of spins it skips the base handling whenever the supplied condition returns true for that
 * response. The subscription made in the constructor is removed in Dispose.
 */
using System;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class ConditionalMaxBetPresenter : MaxBetPresenter
    {
        private readonly IReelStateProvider _reelStateProvider;
        private readonly Func<SpinResponseEx, bool> _endSpinConditionSource;
        /// <summary>
        /// This is null until the first spin response, and the condition receives null if spins end
        /// before any response has arrived.
        /// </summary>
        private SpinResponseEx _currentResponse;

	    public ConditionalMaxBetPresenter(BottomPanelItemFactory factory, IMaxBetButton maxBet, MaxBetTooltipBlock tooltip, IReelStateProvider reelStateProvider, BetManager betManager,
	        IPropertyProvider propertyProvider, BottomPanelSounds bottomPanelSounds, MachinesEventAggregator eventAggregator, Func<SpinResponseEx, bool> endSpinConditionSource) 
            : base(factory, maxBet, tooltip, reelStateProvider, betManager, propertyProvider, bottomPanelSounds, eventAggregator)
	    {
	        _reelStateProvider = reelStateProvider;
            _endSpinConditionSource = endSpinConditionSource;
            // This subscription comes after the base constructor, so responses reach this
            // presenter only once construction has finished.
            _reelStateProvider.SpinResponse += OnSpinResponse;
	    }

		public override void Dispose()
		{
            // Unsubscribes before the base disposal, so no response is stored into a disposed
            // presenter.
            _reelStateProvider.SpinResponse -= OnSpinResponse;
		    base.Dispose();
		}

        protected internal override void OnEndSpins()
        {
            // A true result skips the whole base end-of-spins handling, not just part of it.
            if (_endSpinConditionSource(_currentResponse))
                return;

            base.OnEndSpins();
        }

        protected void OnSpinResponse(SpinResponseEx spinResponseEx)
        {
            _currentResponse = spinResponseEx;
        }
    }
}
