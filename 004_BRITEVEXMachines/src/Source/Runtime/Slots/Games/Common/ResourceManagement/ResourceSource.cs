/*
 * Resource source that builds its node by loading the scene at the stored path through the scene
 * factory. It does no extra unloading, so removal is left to the node's own Dispose.
 */
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new {
	public class ResourceSource : AbstractResourceSource {
		private readonly SceneFactory _sceneFactory;

		public ResourceSource(SceneFactory sceneFactory, string scenePath) {
			_sceneFactory = sceneFactory;
			ScenePath = scenePath;
		}

		protected override AbstractNode CreateInstance() {
			return _sceneFactory.CreateAndInitializeExt(ScenePath);
		}

		protected override void UnloadResources(AbstractNode instance) {
		}
	}

	/// <summary>
	/// Adds nothing to ResourceSource.
	/// </summary>
	public class SceneObjectResourceSource : ResourceSource {
		public SceneObjectResourceSource(SceneFactory sceneFactory, string scenePath) : base(sceneFactory, scenePath) { }
	}
}
