/*
 * Holds two EventSource instances, created once per aggregator, for the unauthorized-user and
 * user-changed notifications.
 */
using Core.Events;

namespace SYDENOR.Common.SocialNetwork
{
    public class SocialNetworkEventAggregator : ISocialNetworkEventAggregator
    {
        public SocialNetworkEventAggregator()
        {
        }

        public EventSource UserUnauthorized { get; } = new EventSource();
        public EventSource UserChanged { get; } = new EventSource();
    }
}
