/*
 * Guards the move from free-spin recovery into respin recovery. It passes only for a collapsing
 * response that still has free spins and whose free spins are not a gift. Gift spins are handled
 * by GiftSpinRecoveryToRespinRecovery.
 */
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Transitions
{
    internal class FreespinRecoveryToRespinRecovery<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponseEx
    {
        public FreespinRecoveryToRespinRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.IsCollapsing && re.Response.FreeSpins.Count > 0 && !re.Response.FreeSpins.IsGift;
        }
    }
}
