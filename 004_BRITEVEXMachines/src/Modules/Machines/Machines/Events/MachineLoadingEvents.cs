/*
 * Builds analytics events for machine loading, spins and closing by turning each argument into a
 * string. Time spans are sent as total milliseconds, so a load of 1.5 seconds becomes "1500".
 */
using System;

using BRITEVEX.Analytics.EventStreaming.Events;

using EventStreaming;

namespace BRITEVEX.Machines.Events
{
	public static class MachineLoadingEvents
	{
		public static EventStreamEvent MachineStartLoadEvent(int machineId)
		{
			return ES.MachineStartLoadEvent(machineId.ToString());
		}

		public static EventStreamEvent MachineLoadedEvent(int machineId, TimeSpan machineLoadTime)
		{
			return ES.MachineLoadedEvent(machineId.ToString(), machineLoadTime.TotalMilliseconds.ToString());
		}

		public static EventStreamEvent SpinCountEvent(int machineId, TimeSpan spinDuration, int spinNumber,
				TimeSpan timeInMachine, double spinsPerMinute)
		{
			// The values are passed in a different order than the parameters: spin duration, spin
			// number, time in machine, then spins per minute.
			return ES.SpinCountEvent(machineId.ToString(), spinDuration.TotalMilliseconds.ToString(),
					spinNumber.ToString(), timeInMachine.TotalMilliseconds.ToString(),
					spinsPerMinute.ToString());
		}

		public static EventStreamEvent MachineClosedEvent(int machineId, TimeSpan spinDuration,
				TimeSpan timeInMachine, double spinsPerMinute, int totalSpins, int totalAutospins)
		{
			// Total spins and total autospins come before time in machine here, which differs from
			// this method's parameter order.
			return ES.MachineClosedEvent(machineId.ToString(), spinDuration.TotalMilliseconds.ToString(),
					totalSpins.ToString(),
					totalAutospins.ToString(), timeInMachine.TotalMilliseconds.ToString(),
					spinsPerMinute.ToString());
		}
	}
}
