using System;
using System.Collections.Generic;
using System.IO;
using Evtero.JSON;
using Evtero.JSON.Legacy;

namespace Evtero.Content
{
	/// <summary>
	/// Класс, оперирующий потоком данных с расширением Json, пригодных для 
	/// загрузки средствами движка
	/// </summary>
	public class JsonResourceProber:IResourceProber
	{
		private object res;
		private string typeName;

		public static bool IsCompatible(Stream ms)
		{
			return ms.ReadByte () == '{';
		}

		public JsonResourceProber (Stream ms)
		{
			var reader = new JSONReader();

			var dict = reader.Read (ms);
				
			var dictionary = dict as Dictionary<string,object>;

			if (dictionary != null) {
				res = dictionary["resource"];
				typeName = (string)(dictionary["header"] as Dictionary<string,object>) ["type"];
			}	
		}

		/// <summary>
		/// В соотвествии с типом фабрика создает провайдер, отвечающий за логику создания
		/// того или иного ресурса, которые хранятся в json словаре.
		/// </summary>
		/// <param name="typeName">Имя типа ресурса.</param>
		/// <param name="res">Сериализованный в json объект, представляемый ресурсом</param>
		protected virtual object CreateProvider(string typeName, object res)
		{
			object provider;

			switch (typeName) {
			case "SpriteFrameSheet":
				provider = new SpriteFramesJSONProvider (res as Dictionary<string,object>);
				break;
			case "SceneDescription":
				provider = new JSONSceneResourceProvider (res as Dictionary<string,object>);
				break;
			case "Effect":
				provider = new JSONEffectResourceProvider (res as Dictionary<string,object>);
				break;
			case "Animation":
				provider = new JSONAnimationProvider (res as Dictionary<string,object>);
				break;
			case "Actions":
				provider = new Evtero.ContentV2.JSONActionsProvider (res as Dictionary<string,object>);
				break;
			case "Scene":
				provider = new Evtero.ContentV2.JsonSceneProvider (res as Dictionary<string,object>);
				break;
			case "StateMachine":
				provider = new Evtero.ContentV2.JSONStateMachineProvider (res as Dictionary<string,object>);
				break;
			case "PolylineSheet":
				provider = new PlylineSheetProvider (res as Dictionary<string,object>);
				break;
			default:
				throw new NotSupportedException (typeName);
			}

			return provider;
		}

		#region IResourceProber implementation

		public T GetResourceProvider<T> () where T : class
		{
			return CreateProvider(typeName,res) as T;
		}

		#endregion
	}
}
