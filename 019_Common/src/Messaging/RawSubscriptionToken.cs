/*
 * Disposable handle that unsubscribes a raw handler from its raw messenger. Dispose clears the
 * messenger reference, so a second Dispose does nothing.
 */
using System;
using System.Threading.Tasks;

namespace Messaging
{
    public sealed class RawSubscriptionToken<TRawMessage> : IDisposable
    {
        private IRawMessenger<TRawMessage> _messenger;
        private readonly Func<TRawMessage, Task<bool>> _asyncHandler;

        public RawSubscriptionToken(IRawMessenger<TRawMessage> messenger, Func<TRawMessage, Task<bool>> asyncHandler)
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
