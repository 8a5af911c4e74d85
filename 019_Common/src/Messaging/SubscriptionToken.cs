/*
 * Disposable handle for one messenger subscription: Dispose unsubscribes the stored async handler
 * from the messenger. The reference is then cleared, so repeated Dispose calls do nothing.
 */
using System;
using System.Threading.Tasks;

namespace Messaging
{
    public sealed class SubscriptionToken<TPayload> : IDisposable
    {
        private IMessenger _messenger;
        private readonly Func<Message<TPayload>, Task<bool>> _asyncHandler;

        public SubscriptionToken(IMessenger messenger, Func<Message<TPayload>, Task<bool>> asyncHandler)
        {
            _messenger = messenger;
            _asyncHandler = asyncHandler;
        }

        public void Dispose()
        {
            _messenger?.Unsubscribe(_asyncHandler);
            _messenger = null;
        }
    }
}
