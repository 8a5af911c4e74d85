using System;
using System.Threading.Tasks;

namespace Messaging
{
    /// <summary>A connection's own messages (a WebSocket frame, a STOMP message) before they are parsed.</summary>
    public interface IRawMessenger<TRawMessage>
    {
        Task<RawSubscriptionToken<TRawMessage>> Subscribe(Func<TRawMessage, Task<bool>> asyncHandler, MessageReplayMode replayMode);

        void Unsubscribe(Func<TRawMessage, Task<bool>> asyncHandler);
    }
}
