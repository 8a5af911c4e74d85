/*
 * Turns a StateMachineResource into a live StateMachine in two passes. The first pass builds the
 * state tree recursively with build functions chosen by the resource's runtime type, and records
 * each resource against its new state. The second pass walks the same resources and builds
 * transitions, also chosen by resource type, so that every target state already exists. Enter and
 * transition actions come from the IActionBuilder, which gets this builder's string and
 * TreeActionResource functions in the constructor. Those functions read _rootScene, which is set
 * only while BuildStateMachine runs, so tree actions can only be resolved during that call.
 */
using System;
using System.Collections.Generic;
using  System.Reflection;
using System.Linq;
using Evtero.Parallels;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;

namespace Evtero.SceneV2
{
	using State = Evtero.States.State;
	/// <summary>
	/// A concreate implementation of IStateMachineBuilder.
	/// </summary>
	public class StateMachineBuilder : IStateMachineBuilder
	{
		/// <summary>
		/// Creates new instance of StateMachineBuilder.
		/// </summary>
		/// <param name="game">A game that will use the state machine.</param>
		public StateMachineBuilder(Game game)
			: this(game, new ActionBuilder(game))
		{}

		/// <summary>
		/// Creates new instance of StateMachineBuilder.
		/// </summary>
		/// <param name="game">A game that will use the state machine.</param>
		/// <param name="actionBuilder">A builder that will handle Action building.</param>
		public StateMachineBuilder(Game game, Evtero.SceneV2.IActionBuilder actionBuilder)
		{
			this.game = game;
			this._actionBuilder = actionBuilder;
			// Action resources written as a plain name, or as a TreeActionResource, are handed
			// back to this builder's methods below.
			_actionBuilder.RegisterFunction(typeof(string), BuildTreeActionByName);
			_actionBuilder.RegisterFunction(typeof(Evtero.SceneV2.Resource.TreeActionResource), BuildTreeAction);
			this.eventHash = new Dictionary<EventKey, ParameterInfo[]>(new EventComparer());

            // Lookups use resource.GetType(), so a subclass of a registered resource type is
            // matched only if it is registered on its own.
            buildStateFuncs = new Dictionary<Type, Func<Dictionary<Resource.AbstractStateResource, AbstractState>, List<Resource.AbstractStateResource>, FastString, SceneObject, Resource.AbstractStateResource, State, Resource.AbstractStateResource, SceneObject, AbstractState>>();
			buildStateFuncs.Add(typeof(Resource.StateResource), BuildState);
			buildStateFuncs.Add(typeof(Resource.FinalStateResource), BuildFinalState);

			buildTransitionFuncs = new Dictionary<Type, Func<Evtero.States.State, Resource.AbstractTransitionResource, StateMachine, SceneObject, SceneObject, Evtero.States.AbstractTransition[]>>();
			buildTransitionFuncs.Add(typeof(Resource.IdEventTransitionResource), BuildIdEventTransition);
			buildTransitionFuncs.Add(typeof(Resource.ActionTransitionResource), BuildActionTransition);

			// Keyed by the type of the event handler's first parameter; only bool, float and int
			// are available unless more are registered.
			buildOneParamTransitionFuncs = new Dictionary<Type, Func<object, string, System.Reflection.ParameterInfo[], AbstractState, object[], bool, ActionTransition>>();
			buildOneParamTransitionFuncs.Add(typeof(bool), BuildOneParamTransition<bool>);
			buildOneParamTransitionFuncs.Add(typeof(float), BuildOneParamTransition<float>);
			buildOneParamTransitionFuncs.Add(typeof(int), BuildOneParamTransition<int>);
		}

		public IActionBuilder ActionBuilder
		{
			get { return _actionBuilder; }
		}

		public void RegisterBuildStateFunction(Type type,
			Func<Dictionary<Resource.AbstractStateResource, AbstractState>,
				List<Resource.AbstractStateResource>, 
				FastString, 
				SceneObject,
				Resource.AbstractStateResource, 
				State, 
				Resource.AbstractStateResource,
				SceneObject, 
				AbstractState> func)
		{
			// Dictionary.Add throws on a duplicate key, so registering a type that is already
			// present, including a built-in one, throws ArgumentException.
			buildStateFuncs.Add(type, func);
		}		

		public void RegisterBuildTransitionFunction(Type type, 
			Func<Evtero.States.State, 
				Resource.AbstractTransitionResource, 
				StateMachine, 
				SceneObject, 
				SceneObject, 
				Evtero.States.AbstractTransition[]> func)
		{
			buildTransitionFuncs.Add(type, func);
		}

		public void RegisterBuildOneParamTransitionFunction(Type type,
			Func<object, string, System.Reflection.ParameterInfo[], AbstractState, object[], bool, ActionTransition> func)
		{
			buildOneParamTransitionFuncs.Add(type, func);
		}

		#region Variables

		private Game game;
		private IActionBuilder _actionBuilder = null;
		/// <summary>
		/// Holds the scene passed to BuildStateMachine for the length of that call, and is reset to
		/// null when it finishes.
		/// </summary>
		private SceneObject _rootScene = null;
		/// <summary>
		/// Caches the handler's Invoke parameters for each pair of action name and object type, so
		/// the reflection lookup runs once per pair.
		/// </summary>
		private Dictionary<EventKey, ParameterInfo[]> eventHash;
		private Dictionary<Type, 
			Func<Dictionary<Resource.AbstractStateResource, AbstractState>, 
				List<Resource.AbstractStateResource>, 
				FastString,
				SceneObject, 
				Resource.AbstractStateResource, 
				State, 
				Resource.AbstractStateResource,
				SceneObject, 
				AbstractState>> buildStateFuncs;
		private Dictionary<Type, Func<State, Resource.AbstractTransitionResource, StateMachine, SceneObject, SceneObject, AbstractTransition[]>>  buildTransitionFuncs;
		private Dictionary<Type, Func<object, string, System.Reflection.ParameterInfo[], AbstractState, object[], bool, ActionTransition>> buildOneParamTransitionFuncs;
		
		#endregion

		#region Action builder methods

		private AbstractIntervalAction BuildTreeActionByName(object resource, GameComponent go, Resource.ActionsResource ar)
		{
			string actionName = resource as string;
			var actions = new List<Evtero.Actions.AbstractIntervalAction>();
			BuildersHelper.CollectSingleAction(go, actionName, actions);
			return BuildersHelper.MakeActionFromList(actions);
		}
		
		private AbstractIntervalAction BuildTreeAction(object resource, GameComponent go, Resource.ActionsResource ar)
		{
			var tar = resource as Resource.TreeActionResource;
			var actions = new List<Evtero.Actions.AbstractIntervalAction>();

			// When a TargetId is given, the named action is collected from every object in the
			// root scene that has that id, and the results are merged into one action.
			if (tar.TargetId != null)
			{
				var objs = _rootScene.FindAllById<SceneObject>(tar.TargetId);
				for (int i = 0; i < objs.Count; ++i)
				{
					BuildersHelper.CollectSingleAction(objs[i], tar.ActionName, actions);
				}
			}
			else
			{
				BuildersHelper.CollectSingleAction(go, tar.ActionName, actions);
			}

			return BuildersHelper.MakeActionFromList(actions);
		}

		#endregion

		#region AbstractStateMachine builder methods

		/// <summary>
		/// Searches direct children only. A null id or an id with no match returns null; for
		/// example, "open" is found among the children of state "door" but not among its
		/// grandchildren.
		/// </summary>
		static AbstractState FindTargetState(State parentState, FastString stateId)
		{
			AbstractState targetState = null;
			if (stateId != null)
			{
				for (int i = 0; i < parentState.Children.Count; ++i)
				{
					var child = parentState.Children[i];
					if (stateId == child.Id)
					{
						targetState = child;
						break;
					}
				}
			}
			return targetState;
		}

		/// <summary>
		/// Only exclusive states need an initial child. An exclusive state with children throws if
		/// InitialState is missing or names something that is not a direct child, while a childless
		/// one may keep null.
		/// </summary>
		private void SetInitialState(State state, Resource.StateResource sr)
		{
			if (state.ChildMode == ChildMode.Exclusive)
			{
				state.InitialState = FindTargetState(state, sr.InitialState);

				if (state.Children.Count > 0 && state.InitialState == null)
				{
					throw new ArgumentException("Bad STM resource: no initial state in exclusive state " + state.Id);
				}
			}
		}

		public StateMachine BuildStateMachine(SceneObject so, Resource.StateMachineResource smr, SceneObject sc)
		{
			// A null owner or resource returns null before _rootScene is touched.
			if (so == null || smr == null)
			{
				return null;
			}
			_rootScene = sc;

			var resultMachine = new StateMachine(game, smr.ChildMode);
			var statesWithTransitions = new List<Resource.AbstractStateResource>(100);
			var stateResources = new Dictionary<Resource.AbstractStateResource, AbstractState>();
			foreach (var stateId in smr.States.Keys)
			{
				Resource.AbstractStateResource stateRes = smr.States[stateId];
				BuildChildState(stateResources, statesWithTransitions, stateId, so, stateRes, resultMachine, smr, sc);
			}

			// Transitions are built in a second pass because target lookup searches already built
			// children, and the stateResources indexer requires that each state was recorded in
			// the first pass.
			foreach (var stateId in smr.States.Keys)
			{
				var stateRes = smr.States[stateId];
				// Final-state resources become null through the cast and are skipped by
				// BuildStateTransitions.
				BuildStateTransitions(stateResources, stateRes as Resource.StateResource, resultMachine, so, sc);
			}

			// The machine is passed as a State, so its own initial state is resolved last, among
			// its top-level children.
			SetInitialState(resultMachine, smr);

			// Repost targets are the objects found by each RepostTargets id, plus each SceneObject
			// component of so when RepostToChild is set; duplicates are kept, so an object listed
			// twice receives each event twice.
			var objects = new List<SceneObject>();
			if (smr.RepostTargets != null)
			{
				for (int i = 0, icount = smr.RepostTargets.Length; i < icount; ++i)
				{
					objects.AddRange(sc.FindAllById<SceneObject>(smr.RepostTargets[i]));
				}
			}

			if (smr.RepostToChild)
			{
				for (int i = 0, icount = so.Components.All.Count; i < icount; ++i)
				{
					var child = so.Components.All[i] as SceneObject;
					if (child != null)
					{
						objects.Add(child);
					}
				}
			}

			if (objects.Count > 0)
			{
				// The list is captured once, but each target's StateMachine is read at post time,
				// so objects that have no machine at that moment are skipped.
				resultMachine.EventPosted += e =>
				{
					for (int i = 0, icount = objects.Count; i < icount; ++i)
					{
						var target = objects[i].StateMachine;
						if (target != null)
						{
							target.PostEvent(e);
						}
					}
				};
			}

			_rootScene = null;
			return resultMachine;
		}

		protected virtual void BuildChildState(Dictionary<Resource.AbstractStateResource, AbstractState> stateResources,
			List<Resource.AbstractStateResource> statesWithTransitions, 
			FastString stateId,
			SceneObject so, 
			Resource.AbstractStateResource resource, 
			State parentState, 
			Resource.AbstractStateResource parentResource,
			SceneObject sc)
		{
			Func<Dictionary<Resource.AbstractStateResource, AbstractState>, 
				List<Resource.AbstractStateResource>, 
				FastString, 
				SceneObject, 
				Resource.AbstractStateResource,
				State, 
				Resource.AbstractStateResource, 
				SceneObject, AbstractState> stateBuildFunc = null;
			// An unregistered resource type builds nothing, so it gets no enter action and no
			// property setters.
			buildStateFuncs.TryGetValue(resource.GetType(), out stateBuildFunc);
			if (stateBuildFunc != null)
			{
				var state = stateBuildFunc(stateResources, statesWithTransitions, stateId, so, resource, parentState, parentResource, sc);
				// The build function has already recursed into the children, so the children's
				// enter actions and setters are attached before the parent's.
				state.EnterAction = BuildAnimation(resource.OnEnter, so, sc);

				if (resource.SelfProperties != null)
				{
					BuildSetProperties(state, so, resource.SelfProperties);
				}

				if (resource.OtherProperties != null)
				{
					foreach (var gameObjectId in resource.OtherProperties.Keys)
					{
						var objects = sc.FindAllById<SceneObject>(gameObjectId);
						// OtherProperties is keyed by object id, and each value must be a
						// Dictionary<string, object>; any other value casts to null, which
						// BuildSetProperties ignores.
						var dic = resource.OtherProperties[gameObjectId] as Dictionary<string, object>;
						for (int i = 0, icount = objects.Count; i < icount; ++i)
						{
							BuildSetProperties(state, objects[i], dic);
						}
					}
				}
			}
		}

		protected AbstractState BuildState(Dictionary<Resource.AbstractStateResource, AbstractState> stateResources, 
			List<Resource.AbstractStateResource> statesWithTransitions, 
			FastString stateId, 
			SceneObject so, 
			Resource.AbstractStateResource resource, 
			State parent,
			Resource.AbstractStateResource parentResource,
			SceneObject sc)
		{
			var sr = resource as Resource.StateResource;
			var state = new State(parent, sr.ChildMode);
			state.Id = stateId;
			// The state is recorded before its children are built, and only resources that have
			// transitions are added to statesWithTransitions.
			stateResources[resource] = state;
			if (sr.Transitions.Count > 0)
			{
				statesWithTransitions.Add(resource);
			}

			foreach (var childId in sr.States.Keys)
			{
				var childRes = sr.States[childId];
				BuildChildState(stateResources, statesWithTransitions, childId, so, childRes, state, resource, sc);
			}

			// The initial state is resolved after the loop because FindTargetState searches the
			// Children that the loop has just built.
			SetInitialState(state, sr);			
			
			return state;
		}

		protected AbstractState BuildFinalState(Dictionary<Resource.AbstractStateResource, AbstractState> stateResources, 
			List<Resource.AbstractStateResource> statesWithTransitions, 
			FastString stateId,
			SceneObject so, 
			Resource.AbstractStateResource resource, 
			State parent,
			Resource.AbstractStateResource parentResource,
			SceneObject sc)
		{
			var state = new FinalState(parent);
			stateResources[resource] = state;
			state.Id = stateId;
			return state;
		}
		
		protected virtual void BuildSetProperties(AbstractState state, SceneObject so, Dictionary<string, object> properties)
		{
			if (properties == null)
			{
				return;
			}

			foreach (var name in properties.Keys)
			{
				// Each setter is subscribed to Entering, so the values are applied every time the
				// state is entered. A null setter is skipped.
				var setterAction = BuildersHelper.CreatePropertySetter(so, name, properties[name]);
				if (setterAction != null)
				{
					state.Entering += setterAction;
				}
			}
		}

		protected void BuildStateTransitions(Dictionary<Resource.AbstractStateResource, AbstractState> stateResources, Resource.StateResource sr, 
			StateMachine sm, SceneObject so, SceneObject sc)
		{
			if (sr == null)
			{
				return;
			}
			State curState = stateResources[sr] as State;
			
			for (int i = 0, count = sr.Transitions.Count; i < count; ++i)
			{
				BuildTransition(curState, sr.Transitions[i], sm, so, sc);
			}

			// Recurses into nested resources; non-StateResource children become null and return
			// immediately.
			foreach (var id in sr.States.Keys)
			{
				BuildStateTransitions(stateResources, sr.States[id] as Resource.StateResource, sm, so, sc);
			}
		}

		protected virtual void BuildTransition(State sourceState, Resource.AbstractTransitionResource resource,
			StateMachine sm, SceneObject so, SceneObject sc)
		{
			Func<State, Resource.AbstractTransitionResource, StateMachine, SceneObject, SceneObject, AbstractTransition[]> transitionBuildFunc = null;
			buildTransitionFuncs.TryGetValue(resource.GetType(), out transitionBuildFunc);
			if (transitionBuildFunc != null)
			{
				// One resource can yield several transitions, one for each matched object. All of
				// them get the resource's Id and share one action instance, and null entries are
				// skipped.
				var transitions = transitionBuildFunc(sourceState, resource, sm, so, sc);				
				var action = BuildAnimation(resource.Action, so, sc);
				int tcount = transitions.Length;
				for (int i = 0; i < tcount; ++i)
				{
					var t = transitions[i];
					if (t == null)
					{
						continue;
					}
					t.Id = resource.Id;
					t.Animation = action;
					sourceState.AddTransition(t);
				}
			}
		}
		
		protected AbstractTransition[] BuildIdEventTransition(State sourceState, Resource.AbstractTransitionResource resource,
			StateMachine sm, SceneObject so, SceneObject sc)
		{
			var transitions = new AbstractTransition[1];
			var et = resource as Resource.IdEventTransitionResource;
			AbstractState targetState = null;
			// A null target id makes a self-transition. Otherwise the target is looked up among
			// the source's siblings, and it stays null when the source has no parent.
			if (et.TargetStateID == null)
			{
				targetState = sourceState;
			}
			else if (sourceState.ParentState != null)
			{
				targetState = FindTargetState(sourceState.ParentState, et.TargetStateID);
			}
			var tr = new ParamEventTransition<FastString>(et.EventId, targetState);
			transitions[0] = tr;
			return transitions;
		}

		protected AbstractTransition[] BuildActionTransition(State sourceState, Resource.AbstractTransitionResource resource,
			StateMachine sm, SceneObject so, SceneObject sc)
		{
			var at = resource as Resource.ActionTransitionResource;

			// With neither ObjectID nor StateID set, the owning object is the only source.
			// ObjectID adds every scene object with that id, and StateID adds matching states of
			// this machine; for example, two objects with id "door" and no StateID give two
			// transitions.
			bool useSelf = string.IsNullOrEmpty(at.ObjectID) && string.IsNullOrEmpty(at.StateID);
			var objects = useSelf ? new List<object>() { so } :
				!string.IsNullOrEmpty(at.ObjectID) ? sc.FindAllById<object>(at.ObjectID) : new List<object>();

			if (at.StateID != null)
			{
				var statesFound = sm.FindAllStatesById<object>(at.StateID);
				if (statesFound.Count > 0)
				{
					objects.AddRange(statesFound);
				}
			}

			int objectCount = objects.Count;
			var transitions = new AbstractTransition[objectCount];
			AbstractState targetState = null;
			// Same target rule as for id events, except that an empty string also means a
			// self-transition.
			if (string.IsNullOrEmpty(at.TargetStateID))
			{
				targetState = sourceState;
			}
			else if (sourceState.ParentState != null)
			{
				targetState = FindTargetState(sourceState.ParentState, at.TargetStateID);				
			}

			for (int i = 0; i < objectCount; ++i)
			{
				ActionTransition tr = null;
				var go = objects[i];
				// With parameters, the event's handler signature is read by reflection, and the
				// type of its first parameter picks a one-parameter builder; an unsupported type
				// leaves this slot null. Without parameters, a plain ActionTransition is made on
				// the named action.
				if (at.ActionParams != null)
				{
					EventKey eventKey = new EventKey(at.ActionName, go.GetType());
					ParameterInfo[] parameterInfo = null;
					eventHash.TryGetValue(eventKey, out parameterInfo);
					if (parameterInfo == null)
					{
						EventInfo eInfo = go.GetType().GetRuntimeEvent(at.ActionName);
						// The parameter list is taken from the Invoke method of the event's
						// delegate type.
						parameterInfo = eInfo.EventHandlerType.GetRuntimeMethods().First(m => m.Name == "Invoke").GetParameters();						
						if (parameterInfo != null)
						{
							eventHash.Add(eventKey, parameterInfo);
						}
					}
					if (parameterInfo != null && parameterInfo.Length > 0)
					{
						Func<object, string, System.Reflection.ParameterInfo[], AbstractState, object[], bool, ActionTransition> tFunc2 = null;
						buildOneParamTransitionFuncs.TryGetValue(parameterInfo[0].ParameterType, out tFunc2);
						if (tFunc2 != null)
						{
							tr = tFunc2(go, at.ActionName, parameterInfo, targetState, at.ActionParams, at.GenerateEvent);
							transitions[i] = tr;
						}
					}
				}
				else
				{
					tr = new ActionTransition(go, at.ActionName, targetState);
					tr.GenerateEvent = at.GenerateEvent;
					transitions[i] = tr;
				}
			}

			return transitions;
		}

		/// <summary>
		/// Handles handlers with exactly one parameter, converting the first ActionParams value to
		/// T. For example, an event whose handler takes one bool and params [true] gives an
		/// ActionTransition&lt;bool&gt; with value true; handlers with more parameters throw
		/// NotSupportedException.
		/// </summary>
		protected ActionTransition BuildOneParamTransition<T>(object sender, string action, System.Reflection.ParameterInfo[] pi, AbstractState targetState, object[] param, bool generateEvent) where T : IEquatable<T>
		{
			ActionTransition retval = null;
			if (pi.Length == 1)
			{
				retval = new ActionTransition<T>(sender, action, targetState, ResourceConverter.Convert<T>(param[0]));
				retval.GenerateEvent = generateEvent;
			}
			else
			{
                throw new NotSupportedException("Code excluded to avoid exponential code growth with AOT");
			}

			return retval;
		}
		
		#endregion
	
		/// <summary>
		/// A null resource yields a null action, so states without OnEnter and transitions without
		/// Action get null; any other resource goes to the action builder with null as its third
		/// argument.
		/// </summary>
		protected virtual Evtero.Actions.AbstractIntervalAction BuildAnimation(object actionResource, SceneObject so, SceneObject sc)
		{
			if (actionResource != null)
			{
				return _actionBuilder.BuildAction(actionResource, so, null);
			}
			return null;
		}
	}
}
