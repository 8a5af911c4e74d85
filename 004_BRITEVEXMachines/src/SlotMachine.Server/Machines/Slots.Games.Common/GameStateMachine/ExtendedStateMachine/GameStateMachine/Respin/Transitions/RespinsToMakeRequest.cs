/*
 * Unconditional repost transition. Every event passes EventTest, and RepostEvent sends the shared
 * MakeRequestEvent.Default instance.
 */
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using Evtero.Fsm;
using Evtero.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions
{
    public class RespinsToMakeRequest : RepostTransition
    {
        public RespinsToMakeRequest(Evtero.States.AbstractState targetState) : base(targetState){}

        /// <summary>
        /// No filtering, so any event that reaches this transition passes.
        /// </summary>
        protected override bool EventTest(Event e)
        {
            return true;
        }

        protected override void RepostEvent()
        {
            StateMachine.SendEvent(MakeRequestEvent.Default);
        }
    }
}
