/*
 * Builds a network change event that sends the previous and new NetworkStatus values as their enum
 * names via ToString.
 */
using Core.Network;
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class NetworkEvents
	{
		public static EventStreamEvent NetworkInfoChangedEvent(NetworkStatus prevNetworkStatus, NetworkStatus networkStatus)
		{
			return ES.NetworkInfoChangedEvent(prevNetworkStatus.ToString(), networkStatus.ToString());
		}
	}
}
