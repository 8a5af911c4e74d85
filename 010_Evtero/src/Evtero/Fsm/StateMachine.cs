/*
 * Runs a hierarchical state machine as the root composite state. An event is tested against
 * transitions from the innermost active state outward. The first match exits the states below the
 * common ancestor, plays the transition's action, then enters the path down to the target and its
 * initial descendants. Enter actions and transition actions advance frame by frame through
 * FramePulse, with one running action and its continuation kept in fields; without a frame pulse
 * they complete at once. Any pending action is forced to finish before a new event or Stop is
 * handled.
 */
using System;
using System.Collections.Generic;
using Evtero.Events;

namespace Evtero.Fsm
{
    public class StateMachine : BaseState
    {
        /// <summary>
        /// Only one action runs at a time; _afterRunning is the continuation invoked when it ends.
        /// </summary>
        private AbstractIntervalAction _running;
        private Action _afterRunning;

        public StateMachine(IFramePulse framePulse)
        {
            FramePulse = framePulse;
        }

        public IFramePulse FramePulse { get; private set; }

        public bool IsRunning { get; private set; }

        public void Start()
        {
            if (IsRunning)
                return;
            IsRunning = true;
            // Enters the root itself, which then descends through each InitialState in turn.
            Enter(this, () => { });
        }

        public void Stop()
        {
            if (!IsRunning)
                return;
            // Forces a running action to its end and runs its continuation before exiting, so no
            // frame handler stays attached.
            Finish();
            Exit(this);
            IsRunning = false;
        }

        public void Restart()
        {
            Stop();
            Start();
        }

        public void Resume()
        {
            // Same as Start, so a machine that is already running is left unchanged.
            Start();
        }

        public void SendEvent(Event e)
        {
            if (!IsRunning)
                return;
            // Pending actions are fast-forwarded first, so the active path reflects the
            // transitions they complete.
            Finish();
            var path = ActivePath();
            // Searching from the deepest active state toward the root gives inner states priority,
            // and only the first matching transition is taken. Example: with the path [machine, A,
            // A1], A1's transitions are tested before A's.
            for (var i = path.Count - 1; i >= 0; i--)
            {
                var state = path[i] as BaseState;
                if (state == null)
                    continue;
                foreach (var transition in state.Transitions)
                {
                    if (transition.EventTest(e))
                    {
                        Take(transition, e);
                        return;
                    }
                }
            }
        }

        public void SendEvent(Event e, params object[] args)
        {
            SendEvent(e);
        }

        public List<AbstractState> GetActiveStates()
        {
            var path = ActivePath();
            // Only the deepest active state is returned. The path always contains at least the
            // machine itself, so the index is valid.
            return new List<AbstractState> { path[path.Count - 1] };
        }

        /// <summary>
        /// Follows ActiveState links from the root, so the list runs from the root first to the
        /// leaf last.
        /// </summary>
        private List<AbstractState> ActivePath()
        {
            var path = new List<AbstractState>();
            AbstractState state = this;
            while (state != null)
            {
                path.Add(state);
                var composite = state as BaseState;
                state = composite != null ? composite.ActiveState : null;
            }
            return path;
        }

        private void Take(AbstractTransition transition, Event e)
        {
            var target = transition.TargetState;
            var ancestor = CommonAncestor(transition.SourceState, target);
            // Everything below the common ancestor is exited before the transition's action runs;
            // the target path is entered later, in the continuation.
            Exit(ancestor);
            transition.RaiseTriggered(e);
            Run(transition.TakeAction(), () =>
            {
                transition.RaiseFinished();
                EnterPath(ancestor, target);
            });
        }

        /// <summary>
        /// Collects every container of the target, then walks up from the source and returns the
        /// first shared container that is not the target itself, falling back to the machine.
        /// Example: siblings A and B under M give M. A self-transition on A also gives M, so A is
        /// exited and entered again. A transition from child C to its parent M gives M's container.
        /// </summary>
        private static BaseState CommonAncestor(BaseState source, AbstractState target)
        {
            var above = new HashSet<AbstractState>();
            for (AbstractState s = target.Container; s != null; s = s.Container)
                above.Add(s);
            for (var s = source; s != null; s = s.Container)
            {
                if (above.Contains(s) && s != target)
                    return s;
            }
            return source.StateMachine;
        }

        /// <summary>
        /// Exits depth-first. The deepest active state is exited first, then each parent up to but
        /// not including top, which stays as it is.
        /// </summary>
        private static void Exit(BaseState top)
        {
            var child = top.ActiveState;
            if (child == null)
                return;
            var composite = child as BaseState;
            if (composite != null)
                Exit(composite);
            // ActiveState is cleared before the exit is raised, so handlers see the parent with no
            // active child.
            top.ActiveState = null;
            child.RaiseExited();
        }

        private void EnterPath(BaseState ancestor, AbstractState target)
        {
            var chain = new List<AbstractState>();
            // Builds the chain from the child of the ancestor down to the target, outermost first.
            // Example: ancestor M and target X inside P under M give [P, X].
            for (var s = target; s != ancestor && s != null; s = s.Container)
                chain.Insert(0, s);
            EnterChain(chain, 0);
        }

        private void EnterChain(List<AbstractState> chain, int index)
        {
            if (index == chain.Count)
                return;
            var state = chain[index];
            // The state is marked active in its parent before its enter action runs, so ActivePath
            // already includes it.
            state.Container.ActiveState = state;
            // Intermediate states are entered without descending into their InitialState, because
            // the chain fixes the next child; only the target descends to its initial children.
            if (index < chain.Count - 1)
                Enter(state, () => EnterChain(chain, index + 1), false);
            else
                Enter(state, () => { });
        }

        private void Enter(AbstractState state, Action then, bool withChildren = true)
        {
            // The machine root raises no enter callbacks and runs no enter action; it only marks
            // itself active.
            if (state != this)
                state.RaiseEntering();
            else
                IsActive = true;
            Run(state == this ? null : state.EnterAction, () =>
            {
                if (state != this)
                    state.RaiseEntered();
                var composite = state as BaseState;
                // Descends into the initial child once the enter action finishes. The continuation
                // is handed down, so it runs only after the deepest initial state has been
                // entered.
                if (withChildren && composite != null && composite.InitialState != null)
                {
                    composite.ActiveState = composite.InitialState;
                    Enter(composite.InitialState, then);
                    return;
                }
                then();
            });
        }

        private void Run(AbstractIntervalAction action, Action then)
        {
            // With no action or no frame pulse, everything completes synchronously: the action is
            // begun and fast-forwarded to its end, then the continuation runs.
            if (action == null || FramePulse == null)
            {
                if (action != null)
                {
                    action.Begin();
                    EndNow(action);
                }
                then();
                return;
            }
            _running = action;
            _afterRunning = then;
            action.Begin();
            // Step now advances the action on every frame until Complete unsubscribes it.
            FramePulse.FramePulsate += Step;
        }

        private void Step(float milliseconds)
        {
            var action = _running;
            // Ignores calls that arrive after completion has cleared _running.
            if (action == null)
                return;
            action.Step(milliseconds);
            if (action.IsDone)
            {
                action.End();
                Complete();
            }
        }

        private void Finish()
        {
            // Loops because a continuation can start another action, such as entering the next
            // state in a chain, and that action must be forced to finish as well.
            while (_running != null)
            {
                EndNow(_running);
                Complete();
            }
        }

        private static void EndNow(AbstractIntervalAction action)
        {
            // Actions with a negative Duration are only ended, not stepped. Otherwise the
            // remaining time is stepped in one go. Example: Duration 500 and ElapsedTime 120 give
            // a step of 380.
            if (action.Duration >= 0 && !action.IsDone)
                action.Step(Math.Max(0f, action.Duration - action.ElapsedTime));
            action.End();
        }

        private void Complete()
        {
            // Unsubscribes and clears both fields before running the continuation, so the
            // continuation can start a new action through Run.
            FramePulse.FramePulsate -= Step;
            var then = _afterRunning;
            _running = null;
            _afterRunning = null;
            then();
        }
    }
}
