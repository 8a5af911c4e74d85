/*
 * Base for state machine transitions. It holds the source and target states, an optional interval
 * action that plays while switching, and the Triggered and Finished events that the machine raises
 * around that action. Subclasses decide in EventTest which events fire the transition.
 */
using System;
using Evtero.Events;

namespace Evtero.Fsm
{
    public abstract class AbstractTransition
    {
        private Func<AbstractIntervalAction, AbstractIntervalAction> _lazyAnimation;

        protected AbstractTransition(AbstractState targetState)
        {
            TargetState = targetState;
        }

        public event Action<Event> Triggered;
        public event Action Finished;

        public FastString Id { get; set; }

        public BaseState SourceState { get; internal set; }

        public AbstractState TargetState { get; set; }

        public AbstractIntervalAction Action { get; set; }

        public void SetLazyAnimation(Func<AbstractIntervalAction> animation)
        {
            // The parameterless overload is wrapped so that it ignores the configured Action;
            // passing null clears any lazy animation.
            _lazyAnimation = animation == null ? (Func<AbstractIntervalAction, AbstractIntervalAction>)null : _ => animation();
        }

        public void SetLazyAnimation(Func<AbstractIntervalAction, AbstractIntervalAction> animation)
        {
            _lazyAnimation = animation;
        }

        protected internal abstract bool EventTest(Event e);

        internal AbstractIntervalAction TakeAction()
        {
            // A lazy animation, if set, receives Action and its result is used in its place. It is
            // evaluated on every take, so a fresh action can be built each time.
            return _lazyAnimation != null ? _lazyAnimation(Action) : Action;
        }

        internal void RaiseTriggered(Event e)
        {
            if (Triggered != null)
                Triggered(e);
        }

        internal void RaiseFinished()
        {
            if (Finished != null)
                Finished();
        }
    }
}
