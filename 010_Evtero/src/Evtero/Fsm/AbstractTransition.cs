using System;
using Evtero.Actions;
using Evtero.Events;

namespace Evtero.Fsm
{
    /// <summary>
    /// A way out of its <see cref="SourceState"/> into <see cref="TargetState"/>, taken on the events it accepts;
    /// its <see cref="Action"/> runs between leaving and entering (Triggered, then Finished when it is done).
    /// </summary>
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

        /// <summary>Builds the action when the transition is taken.</summary>
        public void SetLazyAnimation(Func<AbstractIntervalAction> animation)
        {
            _lazyAnimation = animation == null ? (Func<AbstractIntervalAction, AbstractIntervalAction>)null : _ => animation();
        }

        /// <summary>Builds the action when the transition is taken, from the action it holds.</summary>
        public void SetLazyAnimation(Func<AbstractIntervalAction, AbstractIntervalAction> animation)
        {
            _lazyAnimation = animation;
        }

        protected internal abstract bool EventTest(Event e);

        internal AbstractIntervalAction TakeAction()
        {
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
