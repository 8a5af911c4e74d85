/*
 * No-op messenger: Subscribe completes at once with a token built from this messenger and the
 * handler, while Unsubscribe and Dispose do nothing and the messenger keeps no handler itself.
 */
using System;
using System.Threading.Tasks;
using Messaging;

namespace BRITEVEX.Messaging
{
    public class MessengerStub : IMessenger, IDisposable
    {
        public Task<IDisposable> Subscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler, string subscriptionKey, MessageReplayMode replayMode)
        {
            return Task.FromResult<IDisposable>(new SubscriptionToken<TPayload>(this, asyncHandler));
        }

        public void Unsubscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler)
        {
        }

        public void Dispose()
        {
        }
    }
}
