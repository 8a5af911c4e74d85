using System;
using System.Threading.Tasks;

namespace Messaging
{
    /// <summary>Hands the messages of a type (subscription key) to the handlers subscribed to it; a handler
    /// answers true when it has taken the message.</summary>
    public interface IMessenger
    {
        Task<IDisposable> Subscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler, string subscriptionKey,
            MessageReplayMode replayMode = MessageReplayMode.None);

        void Unsubscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler);
    }
}
