/*
 * Supplies the SceneV2 SceneResource, which is a different type from the SceneResource in
 * Scene.Resource.
 */
using Evtero.SceneV2.Resource;

namespace Evtero.ContentV2 {
	public interface ISceneProvider {
		SceneResource GetSceneResource();
	}
}
