/*
 * Declares typed subscription by key with an optional replay mode, returning a disposable, and
 * removing a subscription by its handler.
 */
using System;
using System.Threading.Tasks;

namespace Messaging
{
    public interface IMessenger
    {
        Task<IDisposable> Subscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler, string subscriptionKey,
            MessageReplayMode replayMode = MessageReplayMode.None);

        void Unsubscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler);
    }
}
