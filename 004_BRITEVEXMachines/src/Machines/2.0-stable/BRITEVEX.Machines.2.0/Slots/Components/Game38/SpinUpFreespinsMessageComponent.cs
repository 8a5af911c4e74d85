/*
 * Extends the scatter win animation for gift free spins so that the free-spins panel's total win
 * and balance texts count up alongside the scatter display. Two state machine transitions get a
 * lazily built count-up animation. That animation reads the scatter win that HandleEvent captured
 * earlier from a WinAmountEvent, so the event has to arrive before the animation is built.
 */
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.States;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Model;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
    internal class SpinUpScatterAnimationComponent : ScatterAnimationComponent
    {
        private readonly SpinUpFreeSpinAnimationComponent _freeSpinAnimation;
        private readonly GameSession _gameSession;
        private double _scatterWin;

        public SpinUpScatterAnimationComponent(SpinUpFreeSpinAnimationComponent freeSpinAnimation, GameSession gameSession)
        {
            _freeSpinAnimation = freeSpinAnimation;
            _gameSession = gameSession;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Both transitions out of scatter into gift play are given the method itself rather
            // than a built animation, so _scatterWin is read when the method is invoked, not at
            // initialization.
            StateMachine.ScatterToGiftSpin.SetLazyAnimation<ScatterToGiftSpin<SpinResponseEx>>(CreateScatterWinAnimation);
            StateMachine.ScatterToEndGiftFreespin.SetLazyAnimation<ScatterToEndGiftFreespin<SpinResponseEx>>(CreateScatterWinAnimation);
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            var comp = base.BuildScatterLineAnimation(apb, response);
            if (!GameEnvironment.SlotState.IsGiftFreeSpins)
                return comp;
            var prevResponse = StateMachine.MakeRequest.PreviousResponse;
            // Outside gift free spins, or when the free-spins total barely moved from the previous
            // response (0.01 tolerance), only the base scatter line animation plays.
            if ((response.FreeSpinsAmount - prevResponse.FreeSpinsAmount).IsInsignificant(0.01))
                return comp;
            // Both text count-ups take half the line animation, e.g. 3000 gives 1500 each, and run
            // in parallel with it, from the previous response's values to the new free-spins total
            // and the session balance.
            float duration = comp.Duration/2f;
            var totalWinAnim = _freeSpinAnimation.Panel.CreateTotalWinTextAnimation(duration, prevResponse.FreeSpinsAmount, response.FreeSpinsAmount);
            var balanceAnim = _freeSpinAnimation.Panel.CreateBalanceTextAnimation(duration, prevResponse.UserStatus.Balance, _gameSession.Balance);
            return new ParallelAction(comp, totalWinAnim, balanceAnim);
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (GameEnvironment.SlotState.IsGiftFreeSpins)
            {
                // The win amount is recorded only during gift free spins, for example the one the
                // scatter popup component dispatches; every event still goes on to the base
                // handler.
                var data = e as WinAmountEvent;
                if (data != null)
                    _scatterWin = data.WinAmount;
            }
            return base.HandleEvent(e);
        }

        private AbstractIntervalAction CreateScatterWinAnimation()
        {
            var response = StateMachine.MakeRequest.CurrentResponse;
            // This value comes from the current response; the total counts from it to it plus
            // _scatterWin, e.g. 1000 and 250 give 1000 to 1250, while a balance of 5000 counts
            // from 4750 to 5000.
            var prevFreespinsAmount = response.FreeSpinsAmount;
            var balance = _gameSession.Balance;
            var totalWinAnim = _freeSpinAnimation.Panel.CreateTotalWinTextAnimation(500f, prevFreespinsAmount, prevFreespinsAmount + _scatterWin);
            var balanceAnim = _freeSpinAnimation.Panel.CreateBalanceTextAnimation(500f, balance - _scatterWin, balance);
            return new ParallelAction(totalWinAnim, balanceAnim);
        }
    }
}
