/*
 * Shows the total win on the bottom panel. During free spins that are not gift free spins, the
 * displayed value is the current response's FreeSpinsAmount plus InitialFsWinAmount instead of the
 * passed value. SetTotalWin counts up with the animator unless the value is below 0.01.
 * OnSpinRequest resets the total outside free spins, and during free spins refreshes it from a
 * start-game response. OnEndSpins shows the spin's win when it is above 0.01.
 */
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnShowTotalWinInfoPresenter : ShowTotalWinInfoPresenter
    {
        private readonly GameStateMachine<SpinResponseEx> _stateMachine;
        private readonly SlotStateProvider _slotState;


        public AliceReturnShowTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider,
            IFramePulse framePulse, BetManager betManager, GameStateMachine<SpinResponseEx> stateMachine, 
            SlotStateProvider slotState) : base(infoBlock, reelStateProvider, framePulse, betManager)
        {
            _stateMachine = stateMachine;
            _slotState = slotState;
        }


        public override void SetTotalWin(double value)
        {
            // Values under 0.01, including zero and negatives, are shown as zero without
            // animation.
            if (value < 0.01)
            {
                SetNonAnimatedTotalWin(0);
            }
            else
            {
                // In free spins the argument is ignored; FreeSpinsAmount 12.5 with
                // InitialFsWinAmount 3 animates to 15.5. The second argument, 500f, is passed to
                // the animator as its duration.
                _progressAnimator.Animate(IsFreeSpins() 
                    ? _stateMachine.MakeRequest.CurrentResponse.FreeSpinsAmount + _stateMachine.MakeRequest.CurrentResponse.InitialFsWinAmount 
                    : value, 500f);
            }
        }

        protected override void OnSpinRequest()
        {
            if (!IsFreeSpins())
            {
                // Outside free spins the animator is disposed, then SetTotalWin(0) takes the
                // non-animated branch and shows zero.
                _progressAnimator.Dispose();
                SetTotalWin(0);
            }
            else
            {
                // Only a StartGameResponseEx refreshes the total; other response types leave the
                // display unchanged.
                var response = _stateMachine.MakeRequest.CurrentResponse as StartGameResponseEx;
                if (response != null)
                {
                    SetTotalWin(response.FreeSpinsAmount + response.InitialFsWinAmount);
                }
            }
        }

        private bool IsFreeSpins()
        {
            // Gift free spins count as normal spins here, so they show the plain win value.
            return _slotState.IsFreespins && !_slotState.IsGiftFreeSpins;
        }

        protected override void OnEndSpins()
        {
            // A win of 0.01 or less leaves the display as it is.
            if (_spinResponse != null && _spinResponse.WinAmount > 0.01)
            {
                SetTotalWin(_spinResponse.WinAmount);
            }
        }
    }


}
