/*
 * Exposes event sources for user-changed and user-unauthorized notifications.
 */
using Core.Events;

namespace SYDENOR.Common.SocialNetwork
{
    public interface ISocialNetworkEventAggregator
    {
        EventSource UserChanged { get; }
        EventSource UserUnauthorized { get; }
    }
}
