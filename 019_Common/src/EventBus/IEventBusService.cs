/*
 * Combines the publishing and subscribing contracts into one event bus interface.
 */
namespace EventBus
{
    public interface IEventBusService : IEventBusPublisher, IEventBusSubscriber
    {
    }
}
