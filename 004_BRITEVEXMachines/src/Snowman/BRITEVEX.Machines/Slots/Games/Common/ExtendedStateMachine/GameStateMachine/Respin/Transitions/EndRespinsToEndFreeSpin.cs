/*
 * Leads EndOfRespins to EndOfFreeSpins when the response reports that the free-spin round has
 * played its last spin.
 */
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    public class EndRespinsToEndFreeSpin<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponseEx
    {
        /// <inheritdoc />
        public EndRespinsToEndFreeSpin(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(global::ReelsEngine.BaseGame.StateMachine.Events.ResponseEvent<TResponse> re)
        {
            // No feature checks here, unlike the Idle, Scatter and FreeSpin exits from
            // EndOfRespins.
            return re.Response.Spin.WasFreeSpinsLastRound;
        }
    }
}
