/*
 * Contract for a source that supplies a SceneResource from the Scene.Resource namespace.
 */
using Evtero.Scene.Resource;

namespace Evtero.Content {
	public interface ISceneResourceProvider {
		SceneResource GetSceneResource();
	}
}
