/*
 * Response transition whose test accepts only a spin response that is collapsing and carries a
 * non-empty free-spin set marked as gift.
 */
using Evtero.States;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Transitions
{
    /// <summary>
    /// Transition from GiftSpinRecover to Respin Recover in case of it it returned by server.
    /// </summary>
    class GiftSpinRecoveryToRespinRecovery<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponseEx
    {
        public GiftSpinRecoveryToRespinRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // All three conditions must hold, and FreeSpins.Count is checked before IsGift is
            // read.
            return re.Response.IsCollapsing && re.Response.FreeSpins.Count > 0 && re.Response.FreeSpins.IsGift;
        }
    }
}
