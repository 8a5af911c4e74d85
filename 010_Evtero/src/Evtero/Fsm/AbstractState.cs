using System;
using System.Collections.Generic;
using Evtero.Actions;

namespace Evtero.Fsm
{
    /// <summary>
    /// A state of a <see cref="StateMachine"/>: entering it runs its <see cref="EnterAction"/> on the machine's frames
    /// (Entering, then Entered when the action is done); leaving it raises Exited.
    /// </summary>
    public abstract class AbstractState
    {
        private readonly List<AbstractState> _children = new List<AbstractState>();

        public event Action Entering;
        public event Action Entered;
        public event Action Exited;

        public FastString Id { get; set; }

        public AbstractIntervalAction EnterAction { get; set; }

        public BaseState ParentState { get; internal set; }

        public List<AbstractState> Children
        {
            get { return _children; }
        }

        public bool IsActive { get; internal set; }

        /// <summary>The machine at the root of this state's tree.</summary>
        public StateMachine StateMachine
        {
            get
            {
                AbstractState state = this;
                while (state.ParentState != null)
                    state = state.ParentState;
                return state as StateMachine;
            }
        }

        /// <summary>This state or the first of its descendants (depth first) with the id.</summary>
        public AbstractState FindStateById(FastString id)
        {
            if (Id == id)
                return this;
            foreach (var child in _children)
            {
                var found = child.FindStateById(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        public T FindStateById<T>(FastString id) where T : class
        {
            return FindStateById(id) as T;
        }

        internal void RaiseEntering()
        {
            IsActive = true;
            if (Entering != null)
                Entering();
        }

        internal void RaiseEntered()
        {
            if (Entered != null)
                Entered();
        }

        internal void RaiseExited()
        {
            IsActive = false;
            if (Exited != null)
                Exited();
        }

        public override string ToString()
        {
            return GetType().Name + "(" + Id + ")";
        }
    }
}
