/*
 * Builds a scene object from scene data. The raw scene resource is loaded from the reader's
 * stream, then a scene builder constructs the named root, resolving assets relative to the scene
 * file's directory.
 */
using Evtero.Content;
using Evtero.SceneV2.Resource;
using Evtero.Scene;
using System.IO;
using Evtero.Scene.Components;
using Evtero.SceneV2;

namespace Evtero.ContentV2
{
	public class SceneObjectReader : IContentTypeReader<SceneObject>
	{
		/// <summary>
		/// Used when the resource info is not a SceneResourceInfo. It is a public static field, so
		/// changing it affects every later read.
		/// </summary>
		public static string DefaultSceneObjectName = "root";

		public object ReadObject(ContentReader reader, object instance)
		{
			return ReadType(reader, instance);
		}

		public SceneObject ReadType(ContentReader reader, object instance)
		{
			SceneObject root = null;
			SceneResource res = reader.ContentManager.Load<SceneResource>(reader.ResourceInfo.Name, reader.BaseStream);

			if (res != null)
			{
				string rootName = DefaultSceneObjectName;
				
				SceneResourceInfo resInfo = reader.ResourceInfo as SceneResourceInfo;
				if (resInfo != null)
					rootName = resInfo.SceneObjectName;
				
				// A name with no directory part gives an empty base path, so the wrapper then
				// resolves names unchanged.
				string basePath = Path.GetDirectoryName(reader.ResourceInfo.Name);
				ContentManagerWraper wraper = new ContentManagerWraper(reader.ContentManager, basePath);
				SceneBuilder builder = new SceneBuilder(reader.ContentManager.Game, wraper);
				root = builder.BuildSceneObject<SceneObject>((FastString)rootName, res);
				reader.ResourceInfo.DisableCaching();
			}

			return root;
		}
	}
}
