/*
 * Recovery variant that checks only that the next spin will be a respin, with nothing about how
 * the respins began.
 */
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using Evtero.Fsm;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    public class RespinsRecoveryToRespin<TResponse> : RepostResponseTransition<TResponse>
        where TResponse : SpinResponseEx
    {
        public RespinsRecoveryToRespin(Evtero.States.AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        { }

        /// <summary>
        /// Overrides the repost so a new SpinEvent is sent to the state machine once the transition
        /// fires.
        /// </summary>
        protected override void RepostEvent()
        {
            StateMachine.SendEvent(new SpinEvent());
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.Respin.NextSpinWillBeRespin;
        }
    }
}
