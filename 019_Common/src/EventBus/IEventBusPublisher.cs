/*
 * Declares publishing a typed payload under a topic and an event name.
 */
namespace EventBus
{
    public interface IEventBusPublisher
    {
        void Publish<T>(string topic, string eventName, T data);
    }
}
