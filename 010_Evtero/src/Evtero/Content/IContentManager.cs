/*
 * Contract for loading typed assets by name or resource info, optionally from a caller-supplied
 * stream. It also covers opening raw streams, joining asset paths and unloading everything loaded,
 * and it is disposable.
 */
using System;
using System.IO;

namespace Evtero.Content
{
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
