/*
 * Keeps a composite state's children configuration, its outgoing transitions and its currently
 * active children. A StateMachine reads and fills that data: it activates children through
 * ActiveStates, picks transitions from Transitions, and calls DoFinish when the state's active
 * leaves have all reached final states. Exclusive mode keeps one active child that begins at
 * InitialState. Parallel mode activates every child and ignores InitialState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Events;

namespace Evtero.States
{
    public class State : AbstractState
    {
        /// <summary>
        /// Raised only through DoFinish, which StateMachine calls on each ancestor of a FinalState
        /// once every active leaf beneath that ancestor is an entered FinalState.
        /// </summary>
        public event Action Finished;

        /// <summary>
        /// The child entered with this state in Exclusive mode. It stays null in Parallel mode
        /// because the setter ignores assignments there.
        /// </summary>
        private AbstractState initialState;
        private ChildMode childMode;

        /// <summary>
        /// Filled by StateMachine as children become active. An Exclusive parent holds one entry,
        /// replaced on each switch; a Parallel parent accumulates its activated children. The list
        /// is cleared on exit.
        /// </summary>
        private List<AbstractState> activeStates;
        private List<AbstractTransition> transitions;

        public State() : this(null, ChildMode.Exclusive)
        {}

        public State(ChildMode mode) : this(null, mode)
        {}

        public State(State parent) : this(parent, ChildMode.Exclusive)
        {}

        /// <summary>
        /// All other constructors end here. The default mode is Exclusive, and a null parent makes
        /// this a root.
        /// </summary>
        public State(State parent, ChildMode mode) : base(parent)
        {
            childMode = mode;
            activeStates = new List<AbstractState>();
            transitions = new List<AbstractTransition>();
        }

        public void AddTransition(AbstractTransition transition)
        {
            var actionTransition = transition as ActionTransition;
            // A child of a Parallel state accepts only transitions that point back at itself; any
            // other target makes the call return without binding.
            if (ParentState != null && ParentState.ChildMode == ChildMode.Parallel && transition.TargetState != this){
                return;
            }
            // Action transitions need both a sender and an event name to subscribe to; without
            // them the transition is ignored and no error is reported.
            if (actionTransition != null &&
                (actionTransition.Sender == null ||
                string.IsNullOrEmpty(actionTransition.ActionName))){
                return;
            }
            // Binding happens only after both checks pass, so a rejected transition keeps whatever
            // SourceState it had.
            transition.SourceState = this;
        }

        public ActionTransition AddTransition(object sender, string actionName, AbstractState targetState)
        {
            var transition = new ActionTransition(sender, actionName, targetState);
            AddTransition(transition);
            return transition;
        }

        public ActionTransition AddTransition<T>(object sender, string actionName, AbstractState targetState,
                                                 T param) where T : IEquatable<T>
        {
            var transition = new ActionTransition<T>(sender, actionName, targetState, param);
            AddTransition(transition);
            return transition;
        }

        public List<AbstractTransition> Transitions
        {
            get { return transitions; }
        }

        public AbstractState InitialState
        {
            get { return initialState; }
            set
            {
                // Parallel states enter all their children, so an assignment here is dropped.
                if (ChildMode == ChildMode.Parallel)
                    return;
                // Only null or a direct child of this state is accepted; any other value is
                // ignored and the previous one is kept.
                if (value == null || (value.ParentState != null && value.ParentState.Equals(this)))
                {
                    initialState = value;
                }
            }
        }

        public ChildMode ChildMode
        {
            get { return childMode; }
        }

        /// <summary>
        /// Scans only this state's own transitions, not its children's, comparing Id with ==. It
        /// returns a new list, which is empty when nothing matches.
        /// </summary>
        public List<AbstractTransition> FindTransitionById(FastString id)
        {
            var list = new List<AbstractTransition>();
            for (int i = transitions.Count, j = 0; j < i; j++)
            {
                if (transitions[j].Id == id){
                    list.Add(transitions[j]);
                }
            }
            return list;
        }

        public T FindTransitionById<T>(FastString id) where T : class
        {
            // Gives the first match that is a T, or null when there is none.
            return FindTransitionById(id).OfType<T>().FirstOrDefault();
        }

        public List<T> FindAllTransitionsById<T>(FastString id) where T : class
        {
            var list = new List<T>();
            FindAllTransitionsById(id, list);
            return list;
        }

        /// <summary>
        /// Searches depth-first: this state's matches are added first, then each child that is a
        /// State is searched recursively, and other children are skipped. Results are appended to
        /// the caller's collection, which is never cleared.
        /// </summary>
        public void FindAllTransitionsById<T>(FastString id, ICollection<T> collection) where T : class
        {
            int count = transitions.Count;
            for (int i = 0; i < count; i++)
            {
                var transition = transitions[i];
                if (transition.Id == id && transition is T)
                {
                    collection.Add(transition as T);
                }
            }
            count = Children.Count;
            for (int i = 0; i < count; i++)
            {
                var state = Children[i] as State;
                if (state != null){
                    state.FindAllTransitionsById(id, collection);
                }
            }
        }

        internal void DoFinish()
        {
            OnFinished();
        }

        protected virtual void OnFinished()
        {
            if (Finished != null)
                Finished();
        }

        protected override void OnExit(Event e)
        {
            // Active children are forgotten on exit; StateMachine fills the list again the next
            // time this state is activated.
            activeStates.Clear();
            base.OnExit(e);
        }

        public List<AbstractState> ActiveStates
        {
            get { return activeStates; }
        }

        /// <summary>
        /// Same list as Transitions, under a second name for use inside the assembly.
        /// </summary>
        internal List<AbstractTransition> TransitionList
        {
            get { return transitions; }
        }
    }
}
