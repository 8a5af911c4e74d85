/*
 * Builds a machine download failure event, with the machine id as decimal text, the URL, and the
 * exception wrapped by ESUtils.WrapError.
 */
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using System;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class MachineDownloadsEvents
	{
		public static EventStreamEvent MachineDownloadFailedEvent(int machineId, string url, Exception error)
		{
			return ES.MachineDownloadFailedEvent(machineId.ToString(), url, ESUtils.WrapError(error));
		}
	}
}
