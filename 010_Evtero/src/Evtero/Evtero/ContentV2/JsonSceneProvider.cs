/*
 * Converts a parsed JSON scene dictionary into a SceneResource of named objects.
 * ParseSceneResource dispatches on an object's "type": effect, blend, stencil and texParams go to
 * their handlers. Anything with no type or an unregistered one is read as a scene object, whose
 * children, GPU states and effect pass recursively through the same dispatch. All handlers share
 * one JsonDeserializer whose Type is set before each Deserialize call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Evtero.JSON;
using Evtero.Graphics;
using Evtero.SceneV2.Resource;

namespace Evtero.ContentV2
{
	/// <summary>
	/// Json scene provider.
	/// </summary>
	public class JsonSceneProvider : ISceneProvider
	{
		private readonly Dictionary<string, object> _dictionary;
		private readonly Dictionary<string, Func<Dictionary<string, object>, object>> _funcDict;
		private readonly JsonDeserializer _deserializer;
		/// <summary>
		/// Maps the TypeName of each entry in an effect's "interfaces" array to an interface type;
		/// see Effect.
		/// </summary>
		private readonly Dictionary<string, Type> _interfaces;

		public JsonSceneProvider (Dictionary<string, object> dict)
		{
			_deserializer = new JsonDeserializer ();
			_interfaces = new Dictionary<string, Type>{
				{"Brightness", typeof(IBrightness)},
				{"ColorModulation", typeof(IColorModulation)},
				{"Contrast", typeof(IContrast)},
				{"Hue", typeof(IHue)},
				{"Mask", typeof(IMask)},
				{"Saturation", typeof(ISaturation)},
				{"YUVConversion", typeof(IYUVConversion)},
				{"ColorOffset", typeof(IColorOffset)}
			};
			_dictionary = dict;
			_funcDict = new Dictionary<string, Func<Dictionary<string, object>, object>>();
			_funcDict.Add ("effect", Effect);
			_funcDict.Add ("blend", BlendEffect);
			_funcDict.Add ("stencil", StencilEffect);
			_funcDict.Add ("texParams", TextureEffect);
		}

		/// <summary>
		/// Registers the function. For the possibility of JSON-scene resource extension
		/// If it necessary to register own processing scene object in JSON-file as a type or
		/// with different parameters or whatever
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="func">Function.</param>
		public void RegisterFunction (string name, Func<Dictionary<string, object>, object> func)
		{
			// Overwrites an existing entry, so a built-in such as "effect" can be replaced. A name
			// registered here also stops that type from falling back to scene-object parsing.
			_funcDict [name] = func;
		}

		protected GameComponentResource DeserializeGameComponent(Dictionary<string, object> dict)
		{
			// Works like DeserializeSceneObject but without children or effect: a "properties"
			// value is attached only when present and a dictionary.
			_deserializer.Type = typeof(GameComponentResource);
			GameComponentResource result = _deserializer.Deserialize(dict) as GameComponentResource;

			if (result != null) {
				
				object properties;
				dict.TryGetValue("properties", out properties);
				
				if (properties is Dictionary<string, object>) {
					result.Properties = properties as Dictionary<string, object>;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null when the key is missing, not an array or empty. Otherwise each element
		/// keeps its position, with strings stored as they are and objects parsed via
		/// ParseSceneResource.
		/// </summary>
		protected object[] BuildFunctions(Dictionary<string, object> dict, string name){
			object value;
			object[] result = null;
			dict.TryGetValue (name, out value);
			object[] array = value as object[];
			if (array != null && array.Length > 0) {
				result = new object[array.Length];
				int index = 0;
				for (int i = 0; i < array.Length; i++) {
					result [index++] = array [i] is string ? array [i] : ParseSceneResource (array [i] as Dictionary<string, object>);
				}
			}
			return result;
		}

		protected SceneObjectResource DeserializeSceneObject(Dictionary<string, object> dict)
		{
			_deserializer.Type = typeof(SceneObjectResource);
			SceneObjectResource result = _deserializer.Deserialize (dict) as SceneObjectResource;

			if (result != null) {
				
				object properties;
				dict.TryGetValue("properties", out properties);
				
				if (properties is Dictionary<string, object>) {
					result.Properties = properties as Dictionary<string, object>;
				}
				
				// These run after the parent's Deserialize because the recursion changes the
				// shared deserializer's Type.
				result.Children = BuildFunctions (dict, "children");
				result.GpuStates = BuildFunctions (dict, "gpuStates");
				dict.TryGetValue ("effect", out properties);
				
				if (properties != null) {
					// A string effect is kept as it is; an object goes through dispatch, so a
					// value with "type": "effect" yields an EffectsResource.
					result.Effect = properties is string ? properties : ParseSceneResource (properties as Dictionary<string, object>);
				}
			}
			return result;
		}

		protected object BlendEffect(Dictionary<string, object> dict)
		{
			_deserializer.Type = typeof(BlendEffectResource);
			return _deserializer.Deserialize (dict);
		}

		protected object StencilEffect(Dictionary<string, object> dict)
		{
			_deserializer.Type = typeof(StencilEffectResource);
			return _deserializer.Deserialize (dict);
		}

		protected object TextureEffect(Dictionary<string, object> dict)
		{
			_deserializer.Type = typeof(TextureParameterResource);
			return _deserializer.Deserialize (dict);
		}

		protected object Effect(Dictionary<string, object> dict){
			object value = null;
			EffectsResource effects = new EffectsResource ();
			
			dict.TryGetValue("interfaces", out value);
			object[] array = value as object[];
			
			if (array != null) {
				// Setting Type once before the loop is enough, because nothing inside the loop
				// recurses.
				_deserializer.Type = typeof(EffectResource);
				for (int i = 0; i < array.Length; i++) {
					EffectResource efr = _deserializer.Deserialize (array [i]) as EffectResource;
					if (efr != null) {
						// An unknown TypeName leaves efr.Type null but the effect is still added;
						// a null TypeName makes TryGetValue throw.
						_interfaces.TryGetValue (efr.TypeName, out efr.Type);
						effects.Effects.Add (efr);
					}
				}
			}
			return effects;
		}

		protected object ParseSceneResource(Dictionary<string, object> dict)
		{
			Func<Dictionary<string, object>, object> func = null;
			
			object actionType;
			// A "type" value that is not a string becomes null, and TryGetValue with a null key
			// throws.
			if (dict.TryGetValue ("type", out actionType)) {
				string type = actionType as string;
				_funcDict.TryGetValue (type, out func);
			}
			
			if (func == null) {
				return DeserializeSceneObject (dict);
			} else {
				return func (dict);
			}
		}

		/// <summary>
		/// Calls are compiled only in DEBUG builds, and the method throws whenever a "template" key
		/// is present.
		/// </summary>
		[Conditional("DEBUG")]
		private void Validate(Dictionary<string, object> dict){
			if (dict.ContainsKey ("template")) {
				throw new Exception("Fields 'type' and 'template' can't be both specified");
			}
		}

		public SceneResource GetSceneResource ()
		{
			var sw = Stopwatch.StartNew ();
			SceneResource result = new SceneResource();
			object obj;

			// Only dictionary values become objects: strings and other top-level values are
			// skipped, as are entries that parse to null.
			foreach (string key in _dictionary.Keys) {
				
				Dictionary<string, object> entry = _dictionary [key] as Dictionary<string, object>;
				if (entry == null) {
					continue;
				}
				obj = ParseSceneResource(entry);
				
				if (obj != null) {
					result.Objects.Add ((FastString)key, obj);
				}
			}

			return result;
		}
	}
}
