/*
 * Lets a subscriber answer requests: each RequestMessage on the topic and event goes to Answer,
 * which claims it, converts the argument to TArg and awaits the handler. The handler's result or
 * exception travels back through the message's callbacks into the caller's Request, so only the
 * first subscriber to accept responds.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EventBus.Events.Data;

namespace EventBus.Request.Subscribe
{
    public static class SubscribeRequestExtensions
    {
        public static IDisposable SubscribeRequest<TArg, TResponse>(this IEventBusSubscriber subscriber, string topic, string eventName,
            Func<TArg, CancellationTokenSource, Task<TResponse>> handler)
        {
            return subscriber.Subscribe<RequestMessage>(topic, eventName, message => Answer(message, handler));
        }

        /// <summary>
        /// The bus call returns at the first await; an exception from the handler is caught and
        /// passed to Fail rather than thrown to the bus.
        /// </summary>
        private static async void Answer<TArg, TResponse>(RequestMessage message, Func<TArg, CancellationTokenSource, Task<TResponse>> handler)
        {
            // Every subscriber after the first one for the same request stops here.
            if (!message.TryAccept())
            {
                return;
            }
            TArg arg;
            if (!FastData.TryConvert(message.Arg, out arg))
            {
                // A wrong argument type fails the caller's request without calling the handler.
                message.Fail(new InvalidCastException($"Request argument {message.Arg?.GetType()} is not a {typeof(TArg)}"));
                return;
            }
            try
            {
                message.Complete(await handler(arg, message.Cancellation));
            }
            catch (Exception ex)
            {
                message.Fail(ex);
            }
        }
    }
}
