/*
 * Turns a JSON scene description into a SceneResource. GetSceneResource walks each named entry and
 * looks up its type string in the static sceneObjectTypes table. It deserializes the entry into
 * that description type with one shared serializer, then converts the description to a runtime
 * resource in ConvertDescriptionToResource. Type strings listed in sceneObjects land, cast to
 * PlaceHolderResource, in the second dictionary passed to SceneResource. The other registered
 * types, cast to SceneObjectResource, land in the first.
 */
using System;
using Evtero.Scene.Resource;
using System.Collections.Generic;
using Evtero.JSON;
using Evtero.JSON.Legacy;
using System.Linq;

namespace Evtero.Content
{

	public class JSONSceneResourceProvider : ISceneResourceProvider
	{
		/// <summary>
		/// Json словарь, содержащий в себе адреса на ресурс.
		/// </summary>
		private Dictionary<string,object> desc;

		/// <summary>
		/// Типы, которые можно получить при десериализации из json файла
		/// </summary>
		private static Dictionary<string, Type> sceneObjectTypes;

		/// <summary>
		/// Типы объектов, представляющих собой полноценные сценические объекты 
		/// в противоположность placeholder'ам
		/// </summary>
		private static string[] sceneObjects;

		/// <summary>
		/// Runs once, before the class is first used. Sixteen type strings are registered, and
		/// thirteen of them also appear in sceneObjects, leaving blendEffect, progressBarStyle and
		/// stencilEffect outside it.
		/// </summary>
		static JSONSceneResourceProvider ()
		{
			sceneObjectTypes = new Dictionary<string, Type>();
			sceneObjectTypes.Add("placeholder",typeof(PlaceHolderDescription));	
			sceneObjectTypes.Add("sprite",typeof(SpriteSceneObjectDescription));
			sceneObjectTypes.Add("ninePatch",typeof(NinePatchDescription));
			sceneObjectTypes.Add("tile",typeof(TileDescription));
			sceneObjectTypes.Add("blendEffect",typeof(BlendEffectDescription));
			sceneObjectTypes.Add("progressBarStyle",typeof(ProgressBarStyleDescription));
			sceneObjectTypes.Add("text",typeof(TextSceneObjectDescription));
			sceneObjectTypes.Add("stencilEffect",typeof(StencilEffectDescription));
			sceneObjectTypes.Add("checkbox",typeof(CheckboxSceneObjectDescription));
			sceneObjectTypes.Add("button",typeof(ButtonSceneObjectDescription));
			sceneObjectTypes.Add("video",typeof(VideoSceneObjectDescription));
			sceneObjectTypes.Add("particles",typeof(ParticleSceneObjectDescription));
			sceneObjectTypes.Add("stackedButton",typeof(StackedButtonDescription));
			sceneObjectTypes.Add("stackedCheckBox",typeof(StackedCheckBoxDescription));
			sceneObjectTypes.Add("progressBar",typeof(ProgressBarDescription));
			sceneObjectTypes.Add("mask",typeof(MaskSceneObjectDescription));

			sceneObjects = new string[] { "placeholder", "sprite", "ninePatch", "tile", "text", "button", "checkbox", "video", "particles", "stackedButton", "stackedCheckBox", "progressBar","mask" };
		}



		public JSONSceneResourceProvider(Dictionary<string,object> desc)
		{
			this.desc = desc;
		}


		#region ISceneResourceProvider implementation

		/*here starts definition of getting stuff methods*/

		public SceneResource GetSceneResource()
		{
			var tmpSceneDict = new Dictionary<string, SceneObjectResource>();
			var tmpPlaceHolderDict = new Dictionary<string, PlaceHolderResource>();

			// One serializer is reused for all entries. Its Type is reset before each entry, and
			// the entry key is passed along with the dictionary.
			var deserializer = new JSONSerializer (null);

			foreach (var key in desc.Keys) {

				var keyDictionary = (Dictionary<string,object>)desc [key];

				// Each entry must be a dictionary with a string type field; otherwise the cast or
				// the indexer throws.
				string typeName = (string)keyDictionary ["type"];

				var type = GetJSONDescriptionType (typeName);

				// An unknown type string aborts the whole scene with a NotSupportedException
				// naming it, and nothing partial is returned.
				if (type != null) {
					deserializer.Type = type;

					var deserializedRes = deserializer.Deserialize (keyDictionary, key);

					// Example: an entry btn of type button becomes a ButtonResource stored under
					// btn in tmpPlaceHolderDict, while an entry of type stencilEffect becomes a
					// StencilEffect stored in tmpSceneDict. Each cast requires the resource to be
					// of that class, or it throws InvalidCastException.
					if (IsSceneObject (typeName))
						tmpPlaceHolderDict [key] = (PlaceHolderResource)ConvertDescriptionToResource (deserializedRes);
					else
						tmpSceneDict [key] = (SceneObjectResource)ConvertDescriptionToResource (deserializedRes);
				}else
					throw new NotSupportedException (typeName);
			}
				
			return new SceneResource(tmpSceneDict,tmpPlaceHolderDict);
		}
		/*here ends definition of getting stuff methods*/

		/*here starts definition of virtual methods*/
		protected virtual Type GetJSONDescriptionType(string type)
		{
			// Returns null for unregistered names, which GetSceneResource turns into an exception.
			Type ret = null;
			sceneObjectTypes.TryGetValue (type, out ret);

			return ret;
		}


		/// <summary>
		/// Case-sensitive linear search of sceneObjects; it decides which of the two dictionaries
		/// the entry goes to.
		/// </summary>
		protected virtual bool IsSceneObject(string type)
		{
			return sceneObjects.Contains (type);
		}






		/// <summary>
		/// Dispatches on the exact runtime type, so a subclass of a description falls through to
		/// null. Each branch creates an empty resource and returns whatever its GetFromDescription
		/// returns. Every type in sceneObjectTypes has a branch.
		/// </summary>
		protected virtual object ConvertDescriptionToResource(object descr)
		{
				var type = descr.GetType ();

					if (type == typeof(VideoSceneObjectDescription)) {

						var videoRes = new VideoSceneObjectResource ();

						return videoRes.GetFromDescription (descr as VideoSceneObjectDescription);

					} else if (type == typeof(ButtonSceneObjectDescription)) {

						var descriptionObj = new ButtonResource ();

						return descriptionObj.GetFromDescription (descr as ButtonSceneObjectDescription);

					} else if (type == typeof(CheckboxSceneObjectDescription)) {

						var descriptionObj = new CheckBoxResource ();

						return descriptionObj.GetFromDescription (descr as CheckboxSceneObjectDescription);

					} else if (type == typeof(StencilEffectDescription)) {

						var resObj = new StencilEffect ();

						return resObj.GetFromDescription (descr as StencilEffectDescription);

					} else if (type == typeof(TextSceneObjectDescription)) {
						var resObj = new TextSceneObjectResource ();

						return resObj.GetFromDescription (descr as TextSceneObjectDescription);
					} else if (type == typeof(BlendEffectDescription)) {
						var resObj = new BlendEffect ();

						return resObj.GetFromDescription (descr as BlendEffectDescription);
					} else if (type == typeof(ProgressBarStyleDescription)) {
						var resObj = new ProgressBarStyleResource ();

						return resObj.GetFromDescription (descr as ProgressBarStyleDescription);
					} else if (type == typeof(SpriteSceneObjectDescription)) {
						var resObj = new SpriteSceneObjectResource ();


						return resObj.GetFromDescription (descr as SpriteSceneObjectDescription);
					} else if (type == typeof(NinePatchDescription)) {
						var resObj = new NinePatchResource ();

						return resObj.GetFromDescription (descr as NinePatchDescription);
					} else if (type == typeof(TileDescription)) {
						var resObj = new TileResource ();

						return resObj.GetFromDescription (descr as TileDescription);
					} else if (type == typeof(PlaceHolderDescription)) {
						
						var resObj = new PlaceHolderResource ();

						return resObj.GetFromDescription (descr as PlaceHolderDescription);
					}else if (type == typeof(ParticleSceneObjectDescription)) {

					var resObj = new ParticlesSceneObjectResource ();

					return resObj.GetFromDescription (descr as ParticleSceneObjectDescription);
				}else if (type == typeof(StackedButtonDescription)) {

					// Both stacked types are handed over as ComplicatedButtonDescription rather
					// than as their own description type.
					var resObj = new StackedButtonResource ();

					return resObj.GetFromDescription (descr as ComplicatedButtonDescription);
				}else if (type == typeof(StackedCheckBoxDescription)) {

					var resObj = new StackedCheckBoxResource ();

					return resObj.GetFromDescription (descr as ComplicatedButtonDescription);
				}else if (type == typeof(ProgressBarDescription)) {

					var resObj = new ProgressBarResource ();

					return resObj.GetFromDescription (descr as ProgressBarDescription);
				}else if (type == typeof(MaskSceneObjectDescription)) {

					var resObj = new MaskSceneObjectResource ();

					return resObj.GetFromDescription (descr as MaskSceneObjectDescription);
				}




					else
					return null;
		}
		/*here ends definition of virtual methods*/
		#endregion
	}
}
