/*
 * Lets InitGame go to RespinsRecovery when the response shows the next spin is a respin.
 */
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    public class InitToRespinsRecovery<TResponse> : ResponseTransition<TResponse>
        where TResponse: SpinResponseEx
    {
        /// <inheritdoc />
        public InitToRespinsRecovery(Evtero.States.AbstractState targetState, 
            ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        /// <inheritdoc />
        protected override bool ResponseEventTest(global::ReelsEngine.BaseGame.StateMachine.Events.ResponseEvent<TResponse> re)
        {
            // Same single-flag test as the other two recovery entries.
            return re.Response.Respin.NextSpinWillBeRespin;
        }
    }
}
