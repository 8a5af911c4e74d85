/*
 * Turns the reader's stream into a scene resource by asking the content manager's provider factory
 * for a scene provider for that stream. When no provider is returned, the result is null.
 */
using Evtero.Content;
using Evtero.SceneV2.Resource;
using Evtero.Scene;
using Evtero.Scene.Components;

namespace Evtero.ContentV2
{
	public class SceneResourceReader : IContentTypeReader<SceneResource>
	{
		public object ReadObject(ContentReader reader, object instance)
		{
			return ReadType(reader, instance);
		}

		public SceneResource ReadType(ContentReader reader, object instance)
		{
			SceneResource res = null;
			IContentProvidersFactory providers = reader.ContentManager.ContentProviderFactory;
			ISceneProvider sceneProvider = providers.GetSceneProvider(reader.BaseStream);
			if (sceneProvider != null)
				res = sceneProvider.GetSceneResource();

			return res;
		}
	}
}
