using System.Threading;

namespace EventBus.Request.Publish
{
    public static class PublishRequestExtensions
    {
        /// <summary>Asks the responder subscribed with SubscribeRequest on topic/eventName; without one the request ends cancelled.</summary>
        public static Request<TResponse> PublishRequest<TResponse>(this IEventBusPublisher publisher, string topic, string eventName,
            object arg = null, CancellationToken token = default(CancellationToken))
        {
            var request = new Request<TResponse>(token);
            var message = new RequestMessage(arg, request.Cancellation, request.Complete, request.Fail);
            publisher.Publish(topic, eventName, message);
            if (!message.IsAccepted)
            {
                request.Cancel();
            }
            return request;
        }
    }
}
