/*
 * Builds a remote resource download failure event from the mobile network type's enum name and the
 * resource id.
 */
using Core.Network;
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class RemoteResourcesEvents
	{
		public static EventStreamEvent RemoteResourceDownloadEvent(MobileNetworkType mobileNetworkType, string resourceId)
		{
			return ES.RemoteResourceDownloadFailedEvent(mobileNetworkType.ToString(), resourceId);
		}
	}
}
