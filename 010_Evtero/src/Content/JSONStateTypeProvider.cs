/*
 * Builds a StateMachineResource tree from an already parsed JSON dictionary.
 * GetStateMachineResource deserializes the root, then ParseChildrenStates and ParseState walk each
 * nested "states" object and pick a factory from the state's "type" string. The "state" factory
 * also reads "transitions", whose keys select transition factories. Actions for state entry and
 * for transitions come from "onEnter" or "animation"; when those are absent, ConvertOldAnimations
 * builds them from separate self and other keys. All parsing shares one deserializer whose Type is
 * reassigned before each use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.JSON;
using Evtero.SceneV2;
using Evtero.SceneV2.Resource;

namespace Evtero.ContentV2
{
    public class JSONStateMachineProvider : IStateMachineProvider
    {
        /// <summary>
        /// Root JSON object of the state machine. It is deserialized again on every
        /// GetStateMachineResource call.
        /// </summary>
        private Dictionary<string, object> dictionary;
        /// <summary>
        /// Shared by every parsing method. Its Type is overwritten before each Deserialize call, so
        /// a caller must set Type immediately before deserializing and must not run other parsing
        /// in between.
        /// </summary>
        private JsonDeserializer deserializer = new JsonDeserializer();

        /// <summary>
        /// Maps a state's "type" string to the factory that builds it. The constructor registers
        /// "state" and "finalState".
        /// </summary>
        private Dictionary<string, Func<Dictionary<string, object>, AbstractStateResource>> stateFuncs;
        /// <summary>
        /// Keyed by the property names inside a state's "transitions" object. The constructor
        /// registers "action" and "idEvent".
        /// </summary>
        private Dictionary<string, Func<Dictionary<string, object>, AbstractTransitionResource>> transitionFuncs;
		JSONActionsProvider _actionsProvider = new JSONActionsProvider(null);

        public JSONStateMachineProvider(Dictionary<string, object> dict)
        {
            dictionary = dict;
			// Registers a "Tree" handler on the actions provider that deserializes the given
			// dictionary as a TreeActionResource.
			this._actionsProvider.RegisterFunction("Tree", new Func<Dictionary<string, object>, object>(d =>
			{
				return _actionsProvider.DeserializeActionResource(typeof(TreeActionResource), d);
			}));
            stateFuncs = new Dictionary<string, Func<Dictionary<string, object>, AbstractStateResource>>();
            stateFuncs.Add("state", State);
            stateFuncs.Add("finalState", d => DeserializeResource<AbstractStateResource>(typeof(FinalStateResource), d));
            transitionFuncs = new Dictionary<string, Func<Dictionary<string, object>, AbstractTransitionResource>>();
            transitionFuncs.Add("action", ActionTransition);
            transitionFuncs.Add("idEvent", IdEventTransition);
        }

        /// <summary>
        /// The indexer assignment replaces an existing factory, built-in ones included, rather than
        /// rejecting a duplicate name.
        /// </summary>
        public void RegisterStateType(string name, Func<Dictionary<string, object>, AbstractStateResource> func)
        {
            stateFuncs[name] = func;
        }

        public void RegisterTransitionType(string name, Func<Dictionary<string, object>, AbstractTransitionResource> func)
        {
            transitionFuncs[name] = func;
        }

        public StateMachineResource GetStateMachineResource()
        {
            deserializer.Type = typeof(StateMachineResource);
            StateMachineResource resource = deserializer.Deserialize(dictionary) as StateMachineResource;
            // The root resource is the parent of the first level of states.
            ParseChildrenStates(dictionary, resource);
            return resource;
        }

        protected T DeserializeResource<T>(Type type, Dictionary<string, object> dict)
        {
            deserializer.Type = type;
            T resource = (T)deserializer.Deserialize(dict);
            return resource;
        }

        /// <summary>
        /// Does nothing when "states" is missing or is not an object, and skips entries that are
        /// not objects. Recursion happens through ParseState, which calls back here for each
        /// created state, so nesting depth is unbounded.
        /// </summary>
        protected void ParseChildrenStates(Dictionary<string, object> dict, AbstractStateResource parent)
        {
            object obj = null;
            dict.TryGetValue("states", out obj);
            Dictionary<string, object> states = obj != null ? (obj as Dictionary<string, object>) : null;
            if (states != null)
            {
                foreach (var id in states.Keys)
                {
                    obj = states[id];
                    Dictionary<string, object> stateDict = obj as Dictionary<string, object>;
                    if (stateDict != null)
                    {
                        ParseState(id, stateDict, parent);
                    }
                }
            }
        }

        /// <summary>
        /// A state without a string "type", or whose type has no registered factory, is skipped
        /// together with all of its children.
        /// </summary>
        protected void ParseState(string id, Dictionary<string, object> dict, AbstractStateResource parent)
        {
            object obj = null;
            dict.TryGetValue("type", out obj);
            if (!(obj is string))
            {
                return;
            }

            Func<Dictionary<string, object>, AbstractStateResource> func = null;
            stateFuncs.TryGetValue(obj as string, out func);
            if (func != null)
            {
                AbstractStateResource state = func(dict);
                // The Id comes from the state's key in the parent's "states" object, overriding
                // anything the factory set.
                state.Id = id;
                dict.TryGetValue("selfProperties", out obj);
                Dictionary<string, object> objDict = obj as Dictionary<string, object>;
                if (objDict != null)
                {
                    state.SelfProperties = objDict;
                }
                dict.TryGetValue("otherProperties", out obj);
                objDict = obj as Dictionary<string, object>;
                if (objDict != null)
                {
                    state.OtherProperties = objDict;
                }
				// "onEnter" takes precedence. The legacy selfEnterAction and otherEnterActions
				// keys are read only when it yields no action.
				dict.TryGetValue("onEnter", out obj);
                state.OnEnter = CreateAction(obj);
				if (state.OnEnter == null)
				{
					state.OnEnter = ConvertOldAnimations(dict, "selfEnterAction", "otherEnterActions");
				}
                // The state is attached to its parent before its own children are parsed, so the
                // children attach to it in turn.
                parent.States.Add(id, state);
                ParseChildrenStates(dict, state);
            }
        }

		/// <summary>
		/// A string is passed through unchanged as the action, and an object is parsed by the
		/// actions provider. Any other value gives null, which makes callers fall back to
		/// ConvertOldAnimations.
		/// </summary>
		private object CreateAction(object json)
		{
			if (json is string)
			{
				return json;
			}
			if (json is Dictionary<string, object>)
			{
				return _actionsProvider.ParseActionResource(json as Dictionary<string, object>);
			}
			return null;
		}
		
        /// <summary>
        /// Only "transitions" entries whose value is an array and whose key has a registered
        /// factory are used. Transitions are appended in key order, then array order, and any null
        /// factory results are dropped.
        /// </summary>
        protected AbstractStateResource State(Dictionary<string, object> dict)
        {
            StateResource resource = DeserializeResource<AbstractStateResource>(typeof(StateResource), dict) as StateResource;

            if (resource != null)
            {
                object obj = null;
                dict.TryGetValue("transitions", out obj);
                if (obj != null && obj is Dictionary<string, object>)
                {
                    Dictionary<string, object> transitionsDict = obj as Dictionary<string, object>;
                    foreach (var type in transitionsDict.Keys)
                    {
                        var jsonObjects = transitionsDict[type] as object[];
                        if (jsonObjects != null)
                        {
							Func<Dictionary<string, object>, AbstractTransitionResource> func = null;
							transitionFuncs.TryGetValue(type, out func);
                            if (func != null)
                            {
                                for (int i = 0, max = jsonObjects.Length; i < max; ++i)
                                {
                                    AbstractTransitionResource transitionResource = func(jsonObjects[i] as Dictionary<string, object>);
                                    if (transitionResource != null)
                                    {
                                        resource.Transitions.Add(transitionResource);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return resource;
        }
		
		/// <summary>
		/// Merges the legacy self list and the per-target lists into one action. For example, self
		/// ["a"] with no others returns "a" itself, and self ["a","b"] returns a
		/// ParallelActionResource holding that array. Self ["a"] with others {"btn": ["press"]}
		/// yields "a" plus a TreeActionResource with ActionName "press" and TargetId "btn", wrapped
		/// in a ParallelActionResource. An empty self list with no others returns null.
		/// </summary>
		object ConvertOldAnimations(Dictionary<string, object> source, string selfName, string otherName)
		{
			List<object> animations = null;

			object[] jsonobjects = null;
			if (source.ContainsKey(selfName))
			{
				 jsonobjects = source[selfName] as object[];
			}


			Dictionary<string, object> others = null;
			if (source.ContainsKey(otherName))
			{
				others = source[otherName] as Dictionary<string, object>;
			}

            if (jsonobjects != null)
            {
				if (others == null)
				{
					if (jsonobjects.Length == 1)
					{
						return jsonobjects[0];
					}
					if (jsonobjects.Length > 1)
					{
						return new ParallelActionResource
						{
							Actions = jsonobjects
						};
					}
					return null;
				}
				// When other-target actions exist, the self entries come first in the combined
				// list.
				animations = new List<object>();
				animations.AddRange(jsonobjects);
            }

			if (others != null)
			{
				if (animations == null)
				{
					animations = new List<object>();
				}
				foreach (var pair in others)
				{
					var json = pair.Value as object[];
					if (json != null)
					{
						// The foreach casts each element to string, so the entries in the
						// other-target lists must be action names.
						foreach (string item in json)
						{
							animations.Add(new TreeActionResource
							{
								ActionName = item,
								TargetId = pair.Key
							});
						}
					}
				}
			}
			// A single action is returned unwrapped, and only two or more are wrapped in a
			// ParallelActionResource.
			if (animations != null)
			{
				if (animations.Count == 1)
				{
					return animations[0];
				}
				if (animations.Count > 1)
				{
						return new ParallelActionResource
						{
							Actions = animations.ToArray()
						};
				}
			}
			return null;
		}

        /// <summary>
        /// Prefers "animation" and falls back to the legacy selfAnimation and otherAnimations keys.
        /// </summary>
        private void ParseTransition(AbstractTransitionResource res, Dictionary<string, object> source)
        {
            object obj;
            source.TryGetValue("animation", out obj);
			res.Action = CreateAction(obj);
			if (res.Action == null)
			{
				res.Action = ConvertOldAnimations(source, "selfAnimation", "otherAnimations");
			}
        }

        /// <summary>
        /// Sets the deserializer type directly rather than calling DeserializeResource, then fills
        /// in the action the same way as ActionTransition.
        /// </summary>
        protected AbstractTransitionResource IdEventTransition(Dictionary<string, object> dict)
        {
            deserializer.Type = typeof(IdEventTransitionResource);
            AbstractTransitionResource resource = deserializer.Deserialize(dict) as AbstractTransitionResource;
            ParseTransition(resource, dict);
            return resource;
        }

        protected AbstractTransitionResource ActionTransition(Dictionary<string, object> dict)
        {
            ActionTransitionResource resource = DeserializeResource<ActionTransitionResource>(typeof(ActionTransitionResource), dict);
            object actionParams = null;
            dict.TryGetValue("params", out actionParams);
            // "params" is kept only when it is an array. Any other value, or a missing key, leaves
            // ActionParams null.
            resource.ActionParams = actionParams != null ? actionParams as object[] : null;
            ParseTransition(resource, dict);
            return resource;
        }
    }
}
