/*
 * A transition base that posts a follow-up event once the transition finishes. base.OnFinished
 * runs first, so the repost comes after the framework's own finishing logic.
 */
using Evtero.Events;
using Evtero.States;

namespace ReelsEngine.BaseGame.StateMachine.Transitions.Infra
{
    public abstract class RepostTransition : AbstractTransition
    {
        protected RepostTransition(AbstractState targetState)
        {
            TargetState = targetState;
        }

        protected override void OnFinished()
        {
            base.OnFinished();
            RepostEvent();
        }

        protected abstract void RepostEvent();
    }
}
