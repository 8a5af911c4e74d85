using System;
using System.IO;

namespace Evtero.Content
{
	/// <summary>
	/// Loads the game's assets (textures, fonts, sprite sheets, sounds...) by name and keeps them until UnLoad.
	/// </summary>
	public interface IContentManager : IDisposable
	{
		T Load<T>(string name, Stream stream = null) where T : class;

		object Load(Type type, string name, Stream stream = null);

		T Load<T>(ResourceInfo info, Stream stream = null) where T : class;

		object Load(Type type, ResourceInfo info, Stream stream = null);

		Stream OpenStream(string name);

		string MakeAssetPath(string basePath, string assetName);

		void UnLoad();
	}
}
