using Evtero.Scene;
using Evtero.States;

namespace Evtero.SceneV2
{
	/// <summary>Builds a scene object's state machine from its resource: the states, their enter actions and set
	/// properties, and the transitions (by event id or by an object's action), actions built by ActionBuilder.</summary>
	public interface IStateMachineBuilder
	{
		IActionBuilder ActionBuilder { get; }

		/// <summary>The machine of so; sc is the scene the resource's object ids are looked up in.</summary>
		StateMachine BuildStateMachine(SceneObject so, Resource.StateMachineResource smr, SceneObject sc);
	}
}
