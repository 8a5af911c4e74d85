/*
 * Adapts a content manager so that names resolve against a base directory first. Each load or
 * stream open tries the combined path, then retries with the plain name when the first attempt
 * yields null. Dispose and UnLoad pass straight through to the wrapped manager.
 */
using System;
using Evtero.Content;
using Evtero.SceneV2.Resource;
using Evtero.Scene;
using System.IO;
using Evtero.Scene.Components;
using Evtero.SceneV2;

namespace Evtero.ContentV2
{
	class ContentManagerWraper : IContentManager
	{
		readonly AbstractContentManager _contentManager;
		readonly string _basePath;

		public ContentManagerWraper(AbstractContentManager manager, string basePath)
		{
			_contentManager = manager;
			_basePath = basePath;
		}

		public void Dispose()
		{
			// Disposing the wrapper disposes the wrapped manager too, so any other holder of that
			// manager sees it disposed.
			_contentManager.Dispose();
		}

		public string MakeAssetPath(string basePath, string assetName)
		{
			// Only the caller's base path is joined with the stored one; the asset name passes
			// through unchanged.
			return _contentManager.MakeAssetPath(Path.Combine(_basePath, basePath), assetName);
		}

		public Stream OpenStream(string name)
		{
			// For base path levels and name tree.png, the first try opens levels/tree.png, and
			// only a null result leads to opening tree.png.
			string resourceName = Path.Combine(_basePath, name);
			return _contentManager.OpenStream(resourceName) ?? _contentManager.OpenStream(name);
		}

		public T Load<T>(string name, Stream stream = null) where T : class
		{
			string resourceName = Path.Combine(_basePath, name);
			T res = _contentManager.Load<T>(resourceName, stream);
			if (res == null)
				res = _contentManager.Load<T>(name, stream);
			return res;
		}

		public object Load(Type type, string name, Stream stream = null)
		{
			string resourceName = Path.Combine(_basePath, name);
			return _contentManager.Load(type, resourceName, stream) ?? 
				_contentManager.Load(type, name, stream);
		}
		
		public T Load<T>(ResourceInfo info, Stream stream = null) where T : class
		{
			string resourceName = Path.Combine(_basePath, info.Name);
			// A new info is built for the joined name, while the untouched original info serves
			// the fallback call.
			ResourceInfo newInfo = info.NewInstance(resourceName);
			T res = _contentManager.Load<T>(newInfo, stream);
			if (res == null)
				res = _contentManager.Load<T>(info, stream);
			return res;
		}
		
		public object Load(Type type, ResourceInfo info, Stream stream = null)
		{
			string resourceName = Path.Combine(_basePath, info.Name);
			ResourceInfo newInfo = info.NewInstance(resourceName);
			return _contentManager.Load(type, newInfo, stream) ?? _contentManager.Load(type, info, stream);
		}

		public void UnLoad()
		{
			_contentManager.UnLoad();
		}
	}
}
