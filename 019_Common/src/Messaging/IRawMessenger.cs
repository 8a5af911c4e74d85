/*
 * Declares subscribing an async handler to raw messages with a replay mode, and unsubscribing by
 * that same handler.
 */
using System;
using System.Threading.Tasks;

namespace Messaging
{
    public interface IRawMessenger<TRawMessage>
    {
        Task<RawSubscriptionToken<TRawMessage>> Subscribe(Func<TRawMessage, Task<bool>> asyncHandler, MessageReplayMode replayMode);

        void Unsubscribe(Func<TRawMessage, Task<bool>> asyncHandler);
    }
}
