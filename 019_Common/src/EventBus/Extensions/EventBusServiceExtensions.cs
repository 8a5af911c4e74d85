/*
 * Convenience wrappers around publishing and subscribing. There are payload-free events that use
 * SimpleData, request helpers that log failures and return a default value instead of throwing,
 * and adapters that fit handlers without an argument or without a response onto SubscribeRequest.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EventBus.Events.Data;
using EventBus.Request.Publish;
using EventBus.Request.Subscribe;
using XLog;

namespace EventBus.Extensions
{
    public static class EventBusServiceExtensions
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("EventBus");

        public static void PublishSimple(this IEventBusPublisher publisher, string topic, string eventName)
        {
            // A new SimpleData is created for every publish.
            publisher.Publish(topic, eventName, new SimpleData());
        }

        public static IDisposable SubscribeSimple(this IEventBusSubscriber subscriber, string topic, string eventName, Action handler)
        {
            // Subscribed as object, and the payload is ignored.
            return subscriber.Subscribe<object>(topic, eventName, data => handler());
        }

        public static async Task<TResponse> PublishRequestSafe<TResponse>(this IEventBusPublisher publisher, string topic, string eventName,
            object arg = null, CancellationToken token = default(CancellationToken))
        {
            try
            {
                // The request is disposed after the await, on success and on failure alike.
                using (var request = publisher.PublishRequest<TResponse>(topic, eventName, arg, token))
                {
                    TResponse response = await request.Task;
                    // A request reported as canceled after its task completes is only warned
                    // about, and its response is still returned.
                    if (request.IsCanceled)
                    {
                        Log.Warn($"Request {topic}/{eventName} cancelled");
                    }
                    return response;
                }
            }
            catch (Exception ex)
            {
                // Every exception, including a cancellation raised by the await, is logged and
                // turned into default(TResponse), such as null or 0.
                Log.Error($"Request {topic}/{eventName} failed", ex);
                return default(TResponse);
            }
        }

        public static Task PublishSimpleRequestSafe(this IEventBusPublisher publisher, string topic, string eventName,
            CancellationToken token = default(CancellationToken))
        {
            // The response is discarded; the Task<object> is returned as a plain Task.
            return publisher.PublishRequestSafe<object>(topic, eventName, new SimpleData(), token);
        }

        public static Task PublishRequestWithoutResponseSafe(this IEventBusPublisher publisher, string topic, string eventName,
            object arg = null, CancellationToken token = default(CancellationToken))
        {
            return publisher.PublishRequestSafe<object>(topic, eventName, arg, token);
        }

        public static IDisposable SubscribeRequestWithoutParam<TResponse>(this IEventBusSubscriber subscriber, string topic, string eventName,
            Func<CancellationTokenSource, Task<TResponse>> handler)
        {
            // The request argument is ignored, and the handler receives only the cancellation
            // source.
            return subscriber.SubscribeRequest<object, TResponse>(topic, eventName, (arg, cancellation) => handler(cancellation));
        }

        public static IDisposable SubscribeRequestWithoutResponse<TArg>(this IEventBusSubscriber subscriber, string topic, string eventName,
            Func<TArg, CancellationTokenSource, Task> handler)
        {
            // The handler runs to completion and then the shared UnitSerializable.Nothing is
            // returned as the response.
            return subscriber.SubscribeRequest<TArg, UnitSerializable>(topic, eventName, async (arg, cancellation) =>
            {
                await handler(arg, cancellation);
                return UnitSerializable.Nothing;
            });
        }
    }
}
