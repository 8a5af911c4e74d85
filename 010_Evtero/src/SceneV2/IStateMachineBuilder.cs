/*
 * Builds a state machine from a scene object and resource, and exposes its action builder.
 */
using Evtero.Scene;
using Evtero.States;

namespace Evtero.SceneV2
{
	public interface IStateMachineBuilder
	{
		IActionBuilder ActionBuilder { get; }

		StateMachine BuildStateMachine(SceneObject so, Resource.StateMachineResource smr, SceneObject sc);
	}
}
