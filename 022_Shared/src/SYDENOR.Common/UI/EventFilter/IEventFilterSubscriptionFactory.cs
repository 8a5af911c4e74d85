/*
 * Creates a new event filter subscriber.
 */
namespace SYDENOR.Common.UI.EventFilter
{
    public interface IEventFilterSubscriptionFactory
    {
        IEventFilterSubscriber Create();
    }
}
