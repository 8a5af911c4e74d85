/*
 * Maps integer state codes to child components of an owner, found by Id, and keeps only the
 * current state's child visible. Each mapping is also kept as an Id/state pair, so a child added
 * to the owner later is bound when the owner's ComponentAdded event fires. Setting CurrentState,
 * or binding the current state's child, hides every mapped child and shows the current one. It
 * then raises CurrentComponentChanged with that child and the state's action id, but only once the
 * owner is initialized; before that, bound children are just hidden.
 */
using System;
using System.Collections.Generic;

namespace Evtero.Scene.Widgets
{
    public class StackedLayout
    {
        private class StateIdPair
        {
            public string Id;

            public int State;

            public StateIdPair(string Id, int state)
            {
                this.Id = Id;
                this.State = state;
            }
        }

        private int currentState;

        private ComplexGameComponent component;

        private ComplexGameComponent currentComponent;

        private List<StateIdPair> stateIdList;

        private Dictionary<int, ComplexGameComponent> componentDictionary;

        private Dictionary<int, string> actionDictionary;

        public event Action<ComplexGameComponent, string> CurrentComponentChanged;

        public StackedLayout(ComplexGameComponent component)
        {
            this.componentDictionary = 
                new Dictionary<int, ComplexGameComponent>();
            this.actionDictionary = new Dictionary<int, string>();
            this.stateIdList = new List<StateIdPair>();
            // -1 until CurrentState is first set, so the first binding before then never matches
            // the current state.
            this.currentState = -1;

            this.component = component;
            this.component.Components.ComponentAdded +=
                new Action<GameComponent>(OnComponentAdded);
        }

        public ComplexGameComponent Current
        {
            get
            {
                return this.currentComponent;
            }
        }

        public ComplexGameComponent GetComponent(int state)
        {
            ComplexGameComponent component = null;
            this.componentDictionary.TryGetValue(state, out component);
            return component;
        }

        public void SetComponentForState(
            int state, 
            string componentId,
            string actionId = null)
        {
            // Replaces any earlier pair for this state; when none exists, Find returns null and
            // Remove changes nothing.
            this.stateIdList.Remove(
                this.stateIdList.Find(delegate(StateIdPair v)
                    {
                        return v.State == state;
                    }));
            this.stateIdList.Add(
                new StateIdPair(componentId, state));

            // A child not found yet leaves the state unmapped; OnComponentAdded binds it later
            // from the pair list.
            this.componentDictionary.Remove(state);
            ComplexGameComponent component =
                this.component.FindById<ComplexGameComponent>(componentId);
            if (component != null)
            {
                this.componentDictionary.Add(state, component);
                // Only the current state's child may become visible; any other newly bound child
                // is hidden at once.
                if (this.component.IsInitialized && state == this.currentState)
                {
                    this.UpdateState(this.currentState);
                }
                else
                {
                    component.Visible = false;
                }
            }

            // A null or empty actionId clears the state's action, so CurrentComponentChanged then
            // passes null.
            this.actionDictionary.Remove(state);
            if (!String.IsNullOrEmpty(actionId))
            {
                this.actionDictionary.Add(state, actionId);
            }
        }

        public int CurrentState
        {
            get
            {
                return this.currentState;
            }

            set
            {
                this.currentState = value;

                if (this.component.IsInitialized)
                {
                    this.UpdateState(this.currentState);
                }
            }
        }

        protected void OnComponentAdded(IGameComponent c)
        {
            ComplexGameComponent component = c as ComplexGameComponent;
            if (component != null)
            {
                // Several states may name the same Id, so one added child can be bound to more
                // than one state.
                foreach (StateIdPair idPair in this.stateIdList)
                {
                    if (idPair.Id == component.Id)
                    {
                        this.componentDictionary.Remove(idPair.State);
                        this.componentDictionary.Add(idPair.State, component);
                        if (this.component.IsInitialized && idPair.State == this.currentState)
                        {
                            this.UpdateState(this.currentState);
                        }
                        else
                        {
                            component.Visible = false;
                        }
                    }
                }
            }
        }

        protected void UpdateState(int state)
        {
            // Hide all first; a child mapped to several states is hidden here and then shown again
            // if it is current.
            foreach (ComplexGameComponent widget in this.componentDictionary.Values)
            {
                widget.Visible = false;
            }
            // An unmapped state leaves currentComponent null, so nothing is shown and subscribers
            // receive null.
            this.componentDictionary.TryGetValue(state, out this.currentComponent);

            if (this.currentComponent != null)
            {
                this.currentComponent.Visible = true;
            }

            if (CurrentComponentChanged != null)
            {
                string actionId;
                this.actionDictionary.TryGetValue(state, out actionId);
                CurrentComponentChanged(this.currentComponent, actionId);
            }
        }
    }
}
