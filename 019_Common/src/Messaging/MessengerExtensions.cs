/*
 * Convenience subscriptions over IMessenger. Adapters turn a plain Task handler into one that
 * reports the message as taken, a payload predicate turns failing messages into false without
 * calling the handler, and WaitForMessageAsync completes with the first matching message. The
 * second overload builds its Task<bool> wrapper and hands it to the predicate overload.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Messaging
{
    public static class MessengerExtensions
    {
        public static Task<IDisposable> Subscribe<TPayload>(this IMessenger messenger, string messageType,
            Func<Message<TPayload>, Task> asyncHandler)
        {
            // The message type serves as the subscription key, with no replay.
            return messenger.Subscribe<TPayload>(async message =>
            {
                await asyncHandler(message);
                return true;
            }, messageType);
        }

        public static Task<IDisposable> Subscribe<TPayload>(this IMessenger messenger, string messageType,
            Func<Message<TPayload>, Task> asyncHandler, Func<TPayload, bool> predicate, MessageReplayMode replayMode)
        {
            return messenger.Subscribe<TPayload>(messageType, async (Message<TPayload> message) =>
            {
                await asyncHandler(message);
                return true;
            }, predicate, replayMode);
        }

        public static Task<IDisposable> Subscribe<TPayload>(this IMessenger messenger, string messageType,
            Func<Message<TPayload>, Task<bool>> asyncHandler, Func<TPayload, bool> predicate, MessageReplayMode replayMode)
        {
            // With no predicate the handler itself is subscribed, so it can later be unsubscribed
            // by that delegate; with a predicate the messenger holds a wrapper instead.
            if (predicate == null)
                return messenger.Subscribe(asyncHandler, messageType, replayMode);

            return messenger.Subscribe<TPayload>(message => predicate(message.Payload)
                ? asyncHandler(message)
                : Task.FromResult(false), messageType, replayMode);
        }

        /// <summary>
        /// Subscribes until the first matching message or until cancellation, then disposes both
        /// the subscription and the token registration. TrySetResult is true only for the first
        /// message, so later matches report not taken. A replay mode can complete it from history
        /// while Subscribe is still being awaited; cancellation makes the await throw an
        /// OperationCanceledException.
        /// </summary>
        public static async Task<Message<TPayload>> WaitForMessageAsync<TPayload>(this IMessenger messenger, string messageType,
            Func<TPayload, bool> predicate, MessageReplayMode replayMode, CancellationToken cancellationToken)
        {
            // Asynchronous continuations keep the awaiting code from running inside the
            // messenger's delivery call.
            var tcs = new TaskCompletionSource<Message<TPayload>>(TaskCreationOptions.RunContinuationsAsynchronously);
            using (cancellationToken.Register(() => tcs.TrySetCanceled(cancellationToken)))
            using (await messenger.Subscribe<TPayload>(messageType, message => Task.FromResult(tcs.TrySetResult(message)), predicate, replayMode))
            {
                return await tcs.Task;
            }
        }
    }
}
