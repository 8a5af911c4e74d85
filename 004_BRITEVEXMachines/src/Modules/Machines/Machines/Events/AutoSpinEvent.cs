/*
 * Builds analytics events for the start and end of auto-spin, turning every number and the finish
 * reason into strings. The machine id goes first to the ES factory, unlike in these parameters.
 */
using BRITEVEX.Analytics.EventStreaming.Events;

using EventStreaming;

namespace BRITEVEX.Machines.Events
{
	public static class AutoSpinEvent
	{
		public static EventStreamEvent AutoSpinStartedEvent(int spinsSelected, int machineId)
		{
			return ES.AutoSpinStartedEvent(machineId.ToString(), spinsSelected.ToString());
		}

		public static EventStreamEvent AutoSpinEndedEvent(int spinsSelected, int spinsDone,
				AutoSpinsFinishReason spinsFinishReason, int machineId)
		{
			return ES.AutoSpinEndedEvent(machineId.ToString(), spinsSelected.ToString(), spinsDone.ToString(),
					spinsFinishReason.ToString());
		}
	}
}
