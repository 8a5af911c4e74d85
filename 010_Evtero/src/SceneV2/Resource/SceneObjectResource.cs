/*
 * Adds scene-object data to a component record. The effect, GPU states and children are kept as
 * untyped objects. A state machine name is read from "statemachine", and an array of producer ids
 * comes from the single "producerId" key.
 */
using Evtero.JSON;
using Evtero.Graphics;
using Evtero.Actions;
using Evtero.SceneV2.Widgets;
using Evtero.SceneV2.Actions;

namespace Evtero.SceneV2.Resource
{
	public class SceneObjectResource : GameComponentResource
	{
		[JSONValue(Name = "effect")]
		public object Effect;
		
		[JSONValue(Name = "gpuStates")]
		public object[] GpuStates;
		
		[JSONValue(Name = "children")]
		public object[] Children;

		[JSONValue(Name = "statemachine")]
		public string StateMachine;

		[JSONValue(Name = "producerId")]
		public string[] ProducerID;
	}
}
