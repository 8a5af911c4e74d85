/*
 * Describes an event to post to a state machine: the target object id, the event id and a DoOnEnd
 * flag, each bound to the JSON key named in its attribute.
 */
using Evtero.JSON;
using Evtero.Graphics;
using Evtero.Actions;
using Evtero.SceneV2.Widgets;
using Evtero.SceneV2.Actions;

namespace Evtero.SceneV2.Resource
{
	public class PostStateMachineEventResource
	{
		[JSONValue(Name = "target")]
		public string TargetObjectId;
		
		[JSONValue(Name = "eventId")]
		public string EventId;

		[JSONValue(Name = "doOnEnd")]
		public bool DoOnEnd;
	}
}
