/*
 * Messaging service with no channel. IsEnabled is false, and Connect always returns a failure
 * result and sets State to ConnectionFailed. No path sets Connected, so IsConnected stays false
 * and the Connected event is never raised. Disconnect and Dispose both go through EndSession,
 * which sets Disconnected, completes the pending disconnection task and raises Disconnected. One
 * lock guards the state, the disposed flag and the pending task source, and task completion and
 * events run after it is released. The messenger accepts subscriptions but delivers nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Messaging;

namespace BRITEVEX.Messaging
{
    public class RenvatraMessagingServiceStub : IRenvatraMessagingService
    {
        /// <summary>
        /// Message of the exception wrapped in every result that Connect returns.
        /// </summary>
        private const string NoChannelReason = "messaging is not enabled in this build: there is no messaging channel";

        /// <summary>
        /// Guards _state, _disposed and _nextDisconnection. No event handler or continuation runs
        /// while it is held.
        /// </summary>
        private readonly object _lock = new object();
        private readonly SubscriptionsOnlyMessenger _messenger = new SubscriptionsOnlyMessenger();
        /// <summary>
        /// This is the task that FromMessagingDisconnected hands out. EndSession completes it and
        /// swaps in a fresh one, so each awaiter sees only the next session end.
        /// </summary>
        private TaskCompletionSource<MessagingDisconnectedEventArgs> _nextDisconnection = NewDisconnectionSource();
        private MessagingState _state = MessagingState.Uninitialized;
        private bool _disposed;

        /// <summary>
        /// The empty default delegate lets EndSession raise events without a null check. Connected
        /// itself is never raised here.
        /// </summary>
        public event Action Connected = delegate { };

        public event Action<MessagingDisconnectedEventArgs> Disconnected = delegate { };

        public bool IsEnabled => false;

        public bool IsConnected => State == MessagingState.Connected;

        public bool IsSecureConnection => false;

        public IMessenger Messenger => _messenger;

        public MessagingState State
        {
            // Read under the lock so that it sees writes made by Connect and EndSession on other
            // threads.
            get { lock (_lock) return _state; }
        }

        public string ProtocolName => string.Empty;

        public TimeSpan? Latency => null;

        public Task<MessagingConnectResult> Connect(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Cancellation is checked before any state change, so a cancelled call leaves State
            // untouched.
            cancellationToken.ThrowIfCancellationRequested();
            lock (_lock)
            {
                // After Dispose, Connect throws instead of changing State.
                if (_disposed)
                    throw new ObjectDisposedException(nameof(RenvatraMessagingServiceStub));
                _state = MessagingState.ConnectionFailed;
            }
            // Returns a completed task holding a failure result, not a faulted task, so callers
            // must inspect the result to see the error.
            return Task.FromResult(new MessagingConnectResult(new MessagingException(NoChannelReason)));
        }

        public Task<MessagingDisconnectResult> Disconnect(CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            EndSession("disconnected by the client");
            return Task.FromResult(new MessagingDisconnectResult());
        }

        public Task FromMessagingConnected()
        {
            // Nothing ever completes this fresh source, so awaiting the returned task never
            // finishes.
            return new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously).Task;
        }

        public Task<MessagingDisconnectedEventArgs> FromMessagingDisconnected()
        {
            // Returns the current source's task. A call made after a session end waits for the
            // following one.
            lock (_lock)
                return _nextDisconnection.Task;
        }

        public void Dispose()
        {
            lock (_lock)
            {
                // Repeated Dispose calls return here, so Dispose runs EndSession at most once.
                if (_disposed)
                    return;
                _disposed = true;
            }
            // Runs after the flag is set, so a Connect made while Disconnected handlers run
            // already throws.
            EndSession("messaging service disposed");
        }

        private void EndSession(string reason)
        {
            TaskCompletionSource<MessagingDisconnectedEventArgs> disconnection;
            lock (_lock)
            {
                // The swap happens under the lock, so a concurrent FromMessagingDisconnected gets
                // either the old task, completed below, or the new one.
                _state = MessagingState.Disconnected;
                disconnection = _nextDisconnection;
                _nextDisconnection = NewDisconnectionSource();
            }
            var args = new MessagingDisconnectedEventArgs(reason);
            // Completion and the event happen outside the lock, so handlers that call back into
            // this object do not run while it is held.
            disconnection.TrySetResult(args);
            Disconnected(args);
        }

        private static TaskCompletionSource<MessagingDisconnectedEventArgs> NewDisconnectionSource()
        {
            // RunContinuationsAsynchronously keeps awaiters' continuations off the thread calling
            // TrySetResult, so EndSession reaches the Disconnected event without running them
            // inline.
            return new TaskCompletionSource<MessagingDisconnectedEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        private sealed class SubscriptionsOnlyMessenger : IMessenger
        {
            /// <summary>
            /// Only a null handler is rejected. The key and replay mode are ignored, the handler is
            /// never invoked, and the shared empty disposable is returned.
            /// </summary>
            public Task<IDisposable> Subscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler, string subscriptionKey,
                MessageReplayMode replayMode = MessageReplayMode.None)
            {
                if (asyncHandler == null)
                    throw new ArgumentNullException(nameof(asyncHandler));
                return Task.FromResult(System.Reactive.Disposables.Disposable.Empty);
            }

            /// <summary>
            /// There is nothing to remove, because Subscribe keeps no handlers.
            /// </summary>
            public void Unsubscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler)
            {
            }
        }
    }
}
