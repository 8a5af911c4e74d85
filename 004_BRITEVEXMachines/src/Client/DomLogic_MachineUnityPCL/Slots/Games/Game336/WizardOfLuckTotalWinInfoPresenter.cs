/*
 * Animates the bottom panel total win, adding the current response's win amount to the value in
 * one case.
 */
using System;
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
    internal class WizardOfLuckTotalWinInfoPresenter : ShowTotalWinInfoPresenter
    {
        private readonly GameStateMachine<SpinResponseEx> _stateMachine;

        public WizardOfLuckTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, IFramePulse framePulse, BetManager betManager, GameStateMachine<SpinResponseEx> stateMachine)
            : base(infoBlock, reelStateProvider, framePulse, betManager)
        {
            _stateMachine = stateMachine;
        }

        public override void SetTotalWin(double value)
        {
            // Values under 0.01 reset the display to zero with no animation time.
            if (value < 0.01)
            {
                _progressAnimator.Animate(0d, 0f);
                return;
            }

            double sum = value;
            var response = _stateMachine.MakeRequest.CurrentResponse;
            // When the third reel shows icon 15 and the value differs from WinAmount, the two are
            // summed: WinAmount 10 and value 4 show 14, while value 10 shows 10. A current
            // response with at least three view reels is required.
            if (response.ViewReels[2].Contains(15) && Math.Abs(value - response.WinAmount) > 1e-5f)
            {
                sum = response.WinAmount + value;
            }

            _progressAnimator.Animate(sum, 500f);
        }
    }
}
