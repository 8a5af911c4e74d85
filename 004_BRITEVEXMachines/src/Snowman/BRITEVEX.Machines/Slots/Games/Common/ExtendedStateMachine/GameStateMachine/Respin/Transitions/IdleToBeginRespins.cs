/*
 * Accepts a response whose NextSpinWillBeFirstRespin flag is set; the recovery transitions test
 * the general NextSpinWillBeRespin flag instead.
 */
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    /// <summary>
    /// переход из состояния Idle в состояние BeginRespins
    /// 
    /// запускается если
    /// - спин аттрибут FIRSTRESPIN = 1
    /// </summary>
    public class IdleToBeginRespins<TResponse> : ResponseTransition<TResponse>
        where TResponse: SpinResponseEx
    {
        /// <inheritdoc />
        public IdleToBeginRespins(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        /// <inheritdoc />
        protected override bool ResponseEventTest(global::ReelsEngine.BaseGame.StateMachine.Events.ResponseEvent<TResponse> re)
        {
            // Only the first-respin flag matters; no feature state is consulted.
            return re.Response.Respin.NextSpinWillBeFirstRespin;
        }
    }
}
