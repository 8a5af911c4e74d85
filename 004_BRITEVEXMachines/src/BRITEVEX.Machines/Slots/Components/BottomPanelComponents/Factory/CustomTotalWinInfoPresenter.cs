/*
 * Resets the total win to zero at each spin request outside free spins, and shows the current
 * response's free-spin amount at each request during free spins. When spins end, a win above 0.01
 * shows either the response's FreeSpinsAmount (during free spins) or its WinAmount. This update is
 * skipped when the response has a SpinLock feature trigger.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using System;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class CustomTotalWinInfoPresenter : ShowTotalWinInfoPresenter
    {
	    private readonly GameStateMachine<SpinResponseEx> _stateMachine;
	    private readonly SlotStateProvider _slotState;

		public CustomTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider,
			IFramePulse framePulse, BetManager betManager, GameStateMachine<SpinResponseEx> stateMachine,
			SlotStateProvider slotState)
			: base(infoBlock, reelStateProvider, framePulse, betManager)
		{
		    _stateMachine = stateMachine;
		    _slotState = slotState;
		}
        
        protected override void OnSpinRequest()
		{
			if (!IsFreeSpins())
		    {
		        SetTotalWin(0);
		        return;
		    }

		    SetTotalWin(_stateMachine.MakeRequest.CurrentResponse.FreeSpinsAmount);
		}

        /// <summary>
        /// Gift free spins count as normal spins, so they reset to zero on each spin request.
        /// </summary>
        private bool IsFreeSpins()
        {
            return _slotState.IsFreespins && !_slotState.IsGiftFreeSpins;
        }

        protected override void OnEndSpins()
        {
				if (SpinResponse != null && SpinResponse.WinAmount > 0.01 && !HasChangeIconFeature(SpinResponse))
            {
                SetTotalWin(IsFreeSpins() ? SpinResponse.FreeSpinsAmount : SpinResponse.WinAmount);
            }
				}

				/// <summary>
				/// Returns true if any entry in FeaturesTrigger has WinType SpinLock.
				/// FeaturesTrigger must not be null, because Array.Exists throws on a null array.
				/// </summary>
				private static bool HasChangeIconFeature(SpinResponseEx response)
				{
						return Array.Exists(response.FeaturesTrigger, f => f.WinType == FeaturesType.SpinLock);
				}
		}
}
