/*
 * Contract for a source that supplies a SceneV2 StateMachineResource.
 */
using Evtero.SceneV2.Resource;

namespace Evtero.ContentV2 {
	public interface IStateMachineProvider {
		StateMachineResource GetStateMachineResource();
	}
}
