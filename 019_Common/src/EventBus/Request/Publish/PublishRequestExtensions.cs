/*
 * Starts a request over the event bus by publishing a RequestMessage wired to a new Request's
 * cancellation source and completion callbacks. If no subscriber has accepted the message by the
 * time Publish returns, the request is canceled at once, so its task ends with default(TResponse).
 */
using System.Threading;

namespace EventBus.Request.Publish
{
    public static class PublishRequestExtensions
    {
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
