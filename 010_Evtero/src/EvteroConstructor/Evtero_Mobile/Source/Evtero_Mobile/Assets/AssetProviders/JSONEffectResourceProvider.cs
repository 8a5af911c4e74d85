/*
 * Builds effect resources from a JSON dictionary whose values are per-effect dictionaries, each
 * carrying a type string. GetEffectResource hands every entry to DeserializeToResource, which
 * picks the effect by that string, and keeps only non-null results, in key enumeration order.
 */
using System.Collections;
using System.Collections.Generic;
using Evtero.Scene.Resource;
using Evtero.JSON;

namespace Evtero.Content
{
	public class JSONEffectResourceProvider:IEffectResourceProvider
	{
		private Dictionary<string,object> dict;
		public JSONEffectResourceProvider (Dictionary<string,object> dict)
		{
			this.dict = dict;
		}
		/// <summary>
		/// Десериализует эффект в соответствии с его типом, который
		/// записан в json словаре в полe "type"
		/// </summary>
		/// <returns>Десериализованный эффект.</returns>
		/// <param name="type">Тип эффекта</param>
		/// <param name="dict">Эффект в виде json словаря.</param>
		protected virtual object DeserializeToResource(string type, Dictionary<string,object> dict)
		{
			object obj = null;
			// Only the vertex color and alpha test effects read their settings through a
			// JsonDeserializer. The other five are created with default state, and the rest of
			// dict is ignored. An unlisted type string yields null.
			switch (type) {
			case "vertexColorEffect":
				var vecEffDeserializer = new JsonDeserializer (typeof(VertexColorEffectDescription));
				var resVertexColorEffect = new VertexColorEffect ();
				obj = resVertexColorEffect.GetFromDescription (vecEffDeserializer.Deserialize (dict) as VertexColorEffectDescription);
				break;
			case "alphaTestEffect":
				var alphaEffDeserializer = new JsonDeserializer (typeof(AlphaTestEffectDescription));
				var alphaEffectResource = new AlphaTestEffect ();
				obj = alphaEffectResource.GetFromDescription (alphaEffDeserializer.Deserialize (dict) as AlphaTestEffectDescription);
				break;
			case "brightnessEffect":
				obj = new BrightnessEffect ();
				break;
			case "contrastEffect":
				obj = new ContrastEffect ();
				break;
			case "saturationEffect":
				obj = new SaturationEffect ();
				break;
			case "hueEffect":
				obj = new HueEffect ();
				break;
			case "maskEffect":
				obj = new MaskEffect ();
				break;
			
			}

			return obj;
		}

		#region IEffectResourceProvider implementation

		public IEnumerable GetEffectResource ()
		{
			var returnCollection = new List<object> ();

			foreach (var key in dict.Keys) {
				// Every value must be a Dictionary<string,object> with a type key; otherwise the
				// cast or the indexer throws and the whole call fails.
				var effectSettings = (Dictionary<string,object>)dict [key];
				var effectType = (string)effectSettings ["type"];

				var deserializedObject = DeserializeToResource (effectType, effectSettings);

				if(deserializedObject != null)
					returnCollection.Add (deserializedObject);
			}

			return returnCollection;
		}

		#endregion
	}
}
