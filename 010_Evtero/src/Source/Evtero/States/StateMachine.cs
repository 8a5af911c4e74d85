/*
 * Runs a hierarchy of State objects. Start activates the initial configuration, PostEvent routes
 * events through it, and Stop exits it and tears it down. Activation goes together with
 * subscription: when a state becomes active, the events named by its ActionTransitions are hooked
 * on their senders by reflection, and when it is left they are unhooked, with registeredActions
 * holding the handlers. Each triggered transition is tracked in activeTransitions until it
 * finishes or is interrupted. On finish, the target is fully entered, and if it is a FinalState,
 * each ancestor whose active leaves are all entered final states raises Finished.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Evtero.Events;

namespace Evtero.States
{
    public class StateMachine : State
    {
        /// <summary>
        /// Raised after every active state has had the event, and only while the machine is running
        /// with at least one active state.
        /// </summary>
        public event Action<Event> EventPosted;

        /// <summary>
        /// Handed to every transition's DoTrigger. It is true by default.
        /// </summary>
        public bool Animated { get; set; }

        public IFramePulse FramePulse { get; set; }

        /// <summary>
        /// Checked by Start so it does nothing when already running, and by PostEvent to drop
        /// events while stopped.
        /// </summary>
        private MachineState state;
        /// <summary>
        /// Holds the handler attached for each ActionTransition of an active state, with keys
        /// compared by ActionTransitionComparer. A null value records a failed subscription, and
        /// that entry still blocks retries until it is removed.
        /// </summary>
        private readonly Dictionary<ActionTransition, MulticastDelegate> registeredActions;
        /// <summary>
        /// Transitions in progress, keyed by the state they lead into, or by their source when they
        /// have no target. PostEvent interrupts the entry keyed by a source state before starting a
        /// new transition from that state.
        /// </summary>
        private readonly Dictionary<AbstractState, AbstractTransition> activeTransitions;

        public StateMachine(IFramePulse pulse) : this(pulse, null, ChildMode.Exclusive)
        {}

        public StateMachine(IFramePulse pulse, State parent) : this(pulse, parent, ChildMode.Exclusive)
        {}

        public StateMachine(IFramePulse pulse, ChildMode mode) : this(pulse, null, mode)
        {}

        public StateMachine(IFramePulse pulse, State parent, ChildMode mode) : base(parent, mode)
        {
            Animated = true;
            FramePulse = pulse;
            registeredActions = new Dictionary<ActionTransition, MulticastDelegate>(new ActionTransitionComparer());
            activeTransitions = new Dictionary<AbstractState, AbstractTransition>();
        }

        public void Start()
        {
            if (state == MachineState.Running)
                return;
            state = MachineState.Running;
            // A Parallel machine activates itself so that all its children start. An Exclusive one
            // starts at InitialState, and when that is null only the running flag changes.
            var startState = ChildMode == ChildMode.Parallel ? this : InitialState;
            if (startState != null)
            {
                // Activation and action registration come first. Then two entry passes walk the
                // whole tree: the first calls DoEntering, the second DoEnter.
                SetActiveState(startState, null);
                EnterState(null, startState, false);
                EnterState(null, startState, true);
            }
        }

        public void Stop()
        {
            state = MachineState.NotRunning;
            // Exits every active state, deepest first, with a null event.
            ExitState(null, this);
            UnregisterAllActions();
            // The Interrupted handler attached in PostEvent removes entries from
            // activeTransitions, so the values are copied out before any are interrupted rather
            // than enumerated directly.
            var list = new List<AbstractTransition>();
            foreach (var state in activeTransitions.Keys)
            {
                list.Add(activeTransitions[state]);
            }
            for (int i = list.Count, j = 0; j < i; j++)
            {
                list[j].DoInterrupt();
            }
        }

        public void Restart()
        {
            // Stop resets the flag, so the Start that follows is not skipped.
            Stop();
            Start();
        }

        public void AddState(AbstractState state)
        {
            if (state == null)
                return;
            // A null state is ignored. A state is reparented only if it does not already belong to
            // this machine.
            if (state.StateMachine == null || !state.StateMachine.Equals(this))
            {
                state.ParentState = this;
            }
        }

        public void RemoveState(AbstractState state)
        {
            // Only states that belong to this machine are detached.
            if (state != null && state.StateMachine != null && state.StateMachine.Equals(this))
            {
                state.ParentState = null;
            }
        }

        public void PostEvent(Event e)
        {
            if (state == MachineState.Running && ActiveStates.Count != 0)
            {
                // The stack is filled with this machine and its whole active subtree, parents
                // pushed before children. Popping therefore hands the event to the deepest, most
                // recently pushed states first and to the machine itself last.
                var stack = new Stack<AbstractState>();
                GetStatesForPost(this, stack);
                while (stack.Count > 0)
                {
                    PostEvent(e, stack.Pop());
                }
                if (EventPosted != null)
                    EventPosted(e);
            }
        }

        public void PostEvent(FastString name)
        {
            // Wraps the name in a ParamEvent<FastString>.
            PostEvent(new ParamEvent<FastString>(name));
        }

        public void SendEvent(Event e)
        {
            // Same as PostEvent: the event is routed before the call returns, though the
            // transitions it starts may finish later.
            PostEvent(e);
        }

        private static void GetStatesForPost(AbstractState s, Stack<AbstractState> stack)
        {
            stack.Push(s);
            var state = s as State;
            if (state == null)
                return;
            for (int i = state.ActiveStates.Count, j = 0; j < i; j++)
            {
                AbstractState activeState = state.ActiveStates[j];
                GetStatesForPost(activeState, stack);
            }
        }

        private void PostEvent(Event e, AbstractState state)
        {
            var s = state as State;
            // Leaf states carry no transitions and are skipped.
            if (s == null)
                return;
            AbstractTransition transition = null;
            // DoEventTest runs on every transition; when several match, the last one in the list
            // wins.
            for (int i = s.Transitions.Count, j = 0; j < i; j++)
            {
                AbstractTransition aTransition = s.Transitions[j];

                bool handleEvent;
                handleEvent = aTransition.DoEventTest(e);
                if (handleEvent)
                    transition = aTransition;
            }
            if (transition == null)
                return;

            AbstractState sourceState = transition.SourceState;
            AbstractState targetState = transition.TargetState;

            // Transitions without a source, or whose target has a different parent from the
            // source, are ignored. Only sibling, self and targetless transitions run.
            var isOrphan = sourceState == null;
            var isTargetNotInSameState = sourceState != null && targetState != null
                                         && (!targetState.ParentState.Equals(sourceState.ParentState));

            if (isOrphan || isTargetNotInSameState)
                return;

            // A transition still running into the source state is interrupted before that state is
            // left or triggered again.
            AbstractTransition abstractTransition = null;
            activeTransitions.TryGetValue(sourceState, out abstractTransition);
            if (abstractTransition != null)
                abstractTransition.DoInterrupt();

            // Example: source A with sibling target B makes changingState true. A's active subtree
            // is exited deepest first, the actions of A's subtree are unregistered, B and its
            // initial chain are activated and registered, and B is only partially entered; full
            // entry waits for the transition to finish. A self transition leaves changingState
            // false.
            bool changingState = targetState != null && !sourceState.Equals(targetState);
            if (changingState)
            {
                ExitState(e, sourceState);
                SetActiveState(targetState, sourceState);
                EnterState(e, targetState, false);
            }
            else if (targetState != null && targetState.Status == StateStatus.Entering)
            {
                // A self transition on a state still in Entering completes that state's entry at
                // once.
                EnterState(e, targetState, true);
            }

            // Targetless transitions are tracked under their source state.
            AbstractState transitionKey = targetState ?? sourceState;
            // Both are declared before assignment so each lambda can detach both handlers,
            // including itself.
            Action InterruptTransition = null;
            Action FinishTransition = null;
            InterruptTransition = () =>
            {
                transition.Interrupted -= InterruptTransition;
                transition.Finished -= FinishTransition;
                activeTransitions.Remove(transitionKey);
            };
            // On finish, tracking is removed first and then the target is fully entered. Reaching
            // a FinalState may raise Finished on its ancestors.
            FinishTransition = () =>
            {
                InterruptTransition();
                if (changingState)
                {
                    EnterState(e, targetState, true);
                    if (targetState is FinalState)
                    {
                        PostFinishedEvent(targetState);
                    }
                }
            };
            activeTransitions[transitionKey] = transition;
            transition.Interrupted += InterruptTransition;
            transition.Finished += FinishTransition;
            // The handlers are attached before triggering, so a transition that finishes or is
            // interrupted inside DoTrigger is still seen.
            transition.DoTrigger(e, Animated, changingState);
        }

        private void SetActiveState(AbstractState state, AbstractState prevState)
        {
            // Actions of the previous state and all its active descendants are detached before the
            // new state's actions are attached.
            if (prevState != null)
            {
                UnregisterStateActions(prevState);
            }
            MakeStateActiveAndRegisterActions(state);
        }

        private void UnregisterStateActions(AbstractState s)
        {
            UnregisterActions(s);
            var state = s as State;
            if (state == null)
                return;
            for (int i = state.ActiveStates.Count, j = 0; j < i; j++)
            {
                AbstractState activeState = state.ActiveStates[j];
                UnregisterStateActions(activeState);
            }
        }


        /// <summary>
        /// Registers the state's actions and records it in its parent's ActiveStates, replacing the
        /// sibling in an Exclusive parent and appending in a Parallel one. It then recurses into
        /// every child of a Parallel state, or into the InitialState of an Exclusive one.
        /// </summary>
        private void MakeStateActiveAndRegisterActions(AbstractState s)
        {
            RegisterActions(s);
            var parent = s.ParentState;
            if (parent != null)
            {
                if (parent.ChildMode != ChildMode.Parallel)
                    parent.ActiveStates.Clear();
                parent.ActiveStates.Add(s);
            }
            var compositeState = s as State;
            if (compositeState != null)
            {
                if (compositeState.ChildMode == ChildMode.Parallel)
                {
                    for (int i = compositeState.Children.Count, j = 0; j < i; j++)
                    {
                        AbstractState child = compositeState.Children[j];
                        MakeStateActiveAndRegisterActions(child);
                    }
                    return;
                }
                else if (compositeState.InitialState != null)
                {
                    MakeStateActiveAndRegisterActions(compositeState.InitialState);
                }
            }
        }

        /// <summary>
        /// Walks up from the final state's parent and calls DoFinish on each ancestor until one has
        /// an active leaf that is not an entered FinalState. Example: Parallel P has regions R1 and
        /// R2; R1 enters final F1 while R2 sits in a non-final leaf. R1's only leaf F1 is entered,
        /// so R1 finishes; at P, R2's leaf fails the check and the walk stops before P.
        /// </summary>
        private static void PostFinishedEvent(AbstractState state)
        {
            for (State parent = state.ParentState; parent != null; parent = parent.ParentState)
            {
                bool isFinal = true;
                IsStateFinal(parent, ref isFinal); //must update isFinal value
                if (!isFinal)
                {
                    isFinal = false;
                }
                if (!isFinal)
                {
                    break;
                }
                parent.DoFinish();
            }
        }

        /// <summary>
        /// Combines a result over the active leaves with AND. The caller starts isFinal at true. A
        /// State with no active children counts as a leaf: it passes only if it is a FinalState
        /// whose Status is Entered, and any other leaf forces false.
        /// </summary>
        private static void IsStateFinal(AbstractState s, ref bool isFinal)
        {
            var state = s as State;
            if (state != null && state.ActiveStates.Count > 0)
            {
                for (int i = state.ActiveStates.Count, j = 0; j < i; j++)
                {
                    AbstractState activeState = state.ActiveStates[j];
                    IsStateFinal(activeState, ref isFinal);
                }
                return;
            }
            var final = s as FinalState;
            if (final != null)
            {
                isFinal = isFinal && final.Status == StateStatus.Entered;
            }
            else
            {
                isFinal = false;
            }
        }

        /// <summary>
        /// Calls DoEntering or DoEnter on a parent before its children. An Exclusive state descends
        /// into InitialState, where null stops the recursion, and a Parallel state descends into
        /// all its children.
        /// </summary>
        private void EnterState(Event e, AbstractState state, bool completely)
        {
            if (state == null)
                return;
            if (completely)
                state.DoEnter(e);
            else
                state.DoEntering(e);
            var s = state as State;
            if (s != null)
            {
                if (s.ChildMode == ChildMode.Exclusive)
                {
                    EnterState(e, s.InitialState, completely);
                }
                else
                {
                    for (int i = s.Children.Count, j = 0; j < i; j++)
                    {
                        AbstractState child = s.Children[j];
                        EnterState(e, child, completely);
                    }
                }
            }
        }

        /// <summary>
        /// The stack receives parents before their active children, so popping exits leaves first
        /// and the given state last.
        /// </summary>
        private static void ExitState(Event e, AbstractState state)
        {
            Stack<AbstractState> stack;
            stack = new Stack<AbstractState>();
            GetStatesToExit(state, stack);
            while (stack.Count > 0)
            {
                AbstractState next;
                next = stack.Pop();
                next.DoExit(e);
            }
        }

        private static void GetStatesToExit(AbstractState s, Stack<AbstractState> stack)
        {
            stack.Push(s);
            var state = s as State;
            if (state == null)
                return;
            for (int i = state.ActiveStates.Count, j = 0; j < i; j++)
            {
                AbstractState activeState = state.ActiveStates[j];
                GetStatesToExit(activeState, stack);
            }
        }

        /// <summary>
        /// Returns null without subscribing when the transition lacks a sender or an action name.
        /// </summary>
        private MulticastDelegate SubscribeForAction(ActionTransition transition)
        {
            var sender = transition.Sender;
            var actionName = transition.ActionName;
            if (sender == null || string.IsNullOrEmpty(actionName))
            {
                return null;
            }
            MulticastDelegate handlerDelegate = transition.CreateHandler(this);
            // Looks up the named event on the sender's runtime type. A missing event leaves
            // typeInfo null, and the resulting NullReferenceException is caught below along with
            // any failure of the add accessor, so the method returns null.
            var typeInfo = System.Reflection.RuntimeReflectionExtensions.GetRuntimeEvent(sender.GetType(), actionName);
            try
            {
                typeInfo.AddMethod.Invoke(sender, new object[] { handlerDelegate });
            }
            catch
            {
                handlerDelegate = null;
            }
            return handlerDelegate;
        }

        /// <summary>
        /// Detaches through the event's remove accessor. A null handler is skipped, and any
        /// failure, including an unknown event name, is swallowed.
        /// </summary>
        public static void UnsubscribeFromAction(object obj, string actionName, MulticastDelegate action)
        {
            if (action == null)
                return;
            var typeInfo = System.Reflection.RuntimeReflectionExtensions.GetRuntimeEvent(obj.GetType(), actionName);
            try
            {
                typeInfo.RemoveMethod.Invoke(obj, new object[] { action });
            }
            catch
            {
                /*ignore*/
            }
        }

        /// <summary>
        /// Applies the action only to the given State's own ActionTransitions whose GenerateEvent
        /// is true. Children are not visited, and a null or non-State argument does nothing.
        /// </summary>
        private static void ChangeSubscription(AbstractState state, Action<ActionTransition> action)
        {
            var s = state != null ? state as State : null;
            if (s != null)
            {
                for (int i = s.Transitions.Count, j = 0; j < i; j++)
                {
                    AbstractTransition transition = s.Transitions[j];
                    var actionTransition = transition as ActionTransition;
                    if (actionTransition != null && actionTransition.GenerateEvent)
                    {
                        action(actionTransition);
                    }
                }
            }
        }

        public void RegisterActions(AbstractState state)
        {
            // Subscribes each qualifying transition at most once, as judged by the comparer. A
            // failed subscription is still stored with a null handler.
            ChangeSubscription(state, transition =>
            {
                if (!registeredActions.ContainsKey(transition))
                {
                    MulticastDelegate handlerDelegate = SubscribeForAction(transition);
                    registeredActions[transition] = handlerDelegate;
                }
            });
        }

        public void UnregisterActions(AbstractState state)
        {
            // Detaches only transitions that were registered and removes them, so calling this
            // twice has no further effect.
            ChangeSubscription(state, transition =>
            {
                MulticastDelegate handlerDelegate;
                if (registeredActions.TryGetValue(transition, out handlerDelegate))
                {
                    UnsubscribeFromAction(transition.Sender, transition.ActionName, handlerDelegate);
                    registeredActions.Remove(transition);
                }
            });
        }


        public void UnregisterAllActions()
        {
            // Entries are removed by the Clear afterwards, since the dictionary cannot change
            // while its keys are being enumerated.
            foreach (var transition in registeredActions.Keys)
            {
                var action = registeredActions[transition];
                UnsubscribeFromAction(transition.Sender, transition.ActionName, action);
            }
            registeredActions.Clear();
        }
    }
}
