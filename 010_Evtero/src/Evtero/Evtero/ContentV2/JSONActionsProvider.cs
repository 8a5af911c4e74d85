/*
 * Turns a parsed JSON dictionary of named actions into an ActionsResource. Each action object is
 * dispatched on its "type" value through a table of factory functions. Simple kinds are
 * deserialized straight into their resource class, while Sequence, Parallel, Repeat and Timed
 * recurse into their child actions. All factories share one JsonDeserializer whose Type is
 * reassigned before each call, and RegisterFunction can add or replace factories.
 */
using System;
using System.Collections.Generic;
using Evtero.JSON;
using Evtero.SceneV2.Resource;

namespace Evtero.ContentV2
{
	public class JSONActionsProvider : IActionsProvider
	{
		private Dictionary<string, object> dictionary;
		private Dictionary<string, Func<Dictionary<string, object>, object>> funcDict;
		private JsonDeserializer deserializer = new JsonDeserializer();

		public JSONActionsProvider (Dictionary<string, object> dict)
		{
			dictionary = dict;
			funcDict = new Dictionary<string, Func<Dictionary<string, object>, object>>();
			funcDict.Add("Method", d=>DeserializeActionResource(typeof (MethodActionResource),d));
			funcDict.Add("Interpolate", d => DeserializeActionResource(typeof (InterpolateActionResource), d));
			funcDict.Add("Discrete", d => DeserializeActionResource(typeof (DiscreteActionResource), d));
			funcDict.Add("Empty", d => DeserializeActionResource(typeof (EmptyActionResource), d));
			funcDict.Add("Video", d => DeserializeActionResource(typeof (VideoActionResource), d));
			funcDict.Add("PostSmEvent", d => DeserializeActionResource(typeof (PostStateMachineEventResource), d));
			funcDict.Add("Sequence", Sequence);
			funcDict.Add("Parallel", Parallel);
			funcDict.Add("Repeat", Repeat);
			funcDict.Add("Timed", Timed);
		}

		/// <summary>
		/// Registers the function. For the possibility of JSON-actions resource extension
		/// If it necessary to register own action in JSON-file as a type or registers standart action
		/// with different parameters or whatever
		/// </summary>
		/// <param name="action">Action Name</param>
		/// <param name="func">Action factory function</param>
		public void RegisterFunction(string action, Func<Dictionary<string, object>, object> func)
		{
			// The indexer overwrites an existing key, so this can replace a built-in such as
			// "Sequence" instead of throwing.
			funcDict [action] = func;
		}

		public object DeserializeActionResource(Type type, Dictionary<string, object> dict)
		{
			deserializer.Type = type;
			return deserializer.Deserialize (dict);
		}

		protected object Repeat(Dictionary<string,object> dict)
		{
			// Type must be set right before Deserialize, because the recursive ParseActionResource
			// below changes the shared deserializer's Type.
			deserializer.Type = typeof(RepeatActionResource);
			RepeatActionResource result = deserializer.Deserialize (dict) as RepeatActionResource;
			object childAction = dict["action"];
			// A string child is kept as the raw string; any other value is parsed as a nested
			// action object.
			result.Action = childAction is string ? childAction : ParseActionResource (childAction as Dictionary<string,object>);

			return result;
		}

		protected object Timed(Dictionary<string,object> dict)
		{
			deserializer.Type = typeof(TimedActionResource);
			TimedActionResource result = deserializer.Deserialize (dict) as TimedActionResource;
			object childAction = dict["action"];
			result.Action = childAction is string ? childAction : ParseActionResource (childAction as Dictionary<string,object>);

			return result;
		}

		protected object Sequence(Dictionary<string,object> dict){
			return new SequenceActionResource{Actions = ParseActionsResource (dict)};
		}

		protected object Parallel(Dictionary<string,object> dict){
			return new ParallelActionResource{ Actions = ParseActionsResource (dict) };
		}

		public object ParseActionResource(Dictionary<string,object> dict)
		{
			object result = null;
			// A missing "type" key makes the indexer throw, and a non-string type becomes null,
			// which makes TryGetValue throw. An unregistered type leaves func null, so the method
			// returns null.
			string actionType = dict["type"] as String;
			Func<Dictionary<string, object>, object> func;
			funcDict.TryGetValue (actionType, out func);
			if (func != null) {
				result = func (dict);
			}
			return result;
		}


		protected object[] ParseActionsResource(Dictionary<string, object> dict)
		{
			// Unlike the top level, an element with an unknown type keeps a null slot here, so the
			// result length always matches the JSON array.
			object[] actions = dict["actions"] as object[];
			int length = actions.Length;
			object[] result = new object[length];

			for (int i = 0; i < length; i++) {
				object obj = actions [i];
				result [i] = obj is string ? obj : ParseActionResource (obj as Dictionary<string, object>);
			}

			return result;
		}

		public ActionsResource GetActionsResource ()
		{
			ActionsResource result = new ActionsResource ();
			object obj;

			// Entries that parse to null are dropped, strings are kept as they are, and values of
			// any other JSON type are ignored.
			foreach (string key in dictionary.Keys) {

				if (dictionary [key] is Dictionary<string, object>) {
					
					obj = ParseActionResource(dictionary [key] as Dictionary<string, object>);

					if (obj != null) {
						result.Actions.Add ((FastString)key, obj);
					}
					
				} else if (dictionary [key] is string) {
					result.Actions.Add ((FastString)key, dictionary [key]);
				}
			}

			return result;
		}
	}
}
