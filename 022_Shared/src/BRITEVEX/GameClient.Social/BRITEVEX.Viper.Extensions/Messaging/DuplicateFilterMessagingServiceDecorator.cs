/*
 * Wraps an IMessagingService so that each message id is handled at most once across every
 * subscription made through one decorator instance. Connection events and IsConnected pass
 * straight through to the wrapped service. Subscribe and SubscribeRaw each build a nested
 * Subscription, which subscribes raw on the wrapped service with its own callback. That callback
 * takes a lock shared by all of the decorator's subscriptions and skips ids already recorded.
 * Otherwise it records the id and runs the caller's handler, then forgets the id again if the
 * handler returns false, so a later delivery of that id can be handled.
 */
using System;
using Messaging;

namespace BRITEVEX.Viper.Extensions.Messaging
{
    public class DuplicateFilterMessagingServiceDecorator : IMessagingService
    {
        public event Action Connected
        {
            add => _messagingService.Connected += value;
            remove => _messagingService.Connected -= value;
        }

        public event Action<MessagingDisconnectedEventArgs> Disconnected
        {
            add => _messagingService.Disconnected += value;
            remove => _messagingService.Disconnected -= value;
        }

        public bool IsConnected => _messagingService.IsConnected;

        /// <summary>
        /// Subscribes to the wrapped service as soon as it is constructed; the decorator always
        /// passes exactly one of handler and rawHandler, the other being null.
        /// </summary>
        private class Subscription<TPayload> : IDisposable
        {
            private readonly IMessagingService _messagingService;
            private readonly IDuplicateChecker _duplicateChecker;
            private readonly Func<TPayload, bool> _handler;
            private readonly Func<Message<TPayload>, bool> _rawHandler;
            /// <summary>
            /// The same lock object is handed to every subscription of one decorator, so the check,
            /// record, run and undo steps on the shared checker never interleave between
            /// subscriptions.
            /// </summary>
            private readonly object _locker;
            private IDisposable _internalSub;

            public Subscription(IMessagingService messagingService, IDuplicateChecker duplicateChecker, Func<TPayload, bool> handler, Func<Message<TPayload>, bool> rawHandler, string message,
                MessageReplayMode replayMode, object locker)
            {
                _messagingService = messagingService;
                _duplicateChecker = duplicateChecker;
                _handler = handler;
                _rawHandler = rawHandler;
                _locker = locker;
                Subscribe(message, replayMode);
            }

            public void Dispose()
            {
                _internalSub?.Dispose();
            }

            private void Subscribe(string message, MessageReplayMode replayMode)
            {
                _internalSub = _messagingService.SubscribeRaw<TPayload>(MessengerHandler, message, replayMode);
            }

            /// <summary>
            /// Because the checker is shared, two subscriptions that both receive a message with id
            /// "a" do not both run: the first records "a" and runs its handler, and the second
            /// finds "a" recorded and returns false.
            /// </summary>
            private bool MessengerHandler(Message<TPayload> message)
            {
               lock (_locker)
               {
                  if (_duplicateChecker.IsDuplicate(message.MessageId))
                  {
                     return false;
                  }

                  // The id is recorded before the handler runs, so if the handler causes the same
                  // message to be delivered again on this thread, the reentrant lock is taken
                  // again and that delivery is skipped as a duplicate.
                  _duplicateChecker.AddId(message.MessageId);
                  var res = _handler != null ? _handler(message.Payload) : _rawHandler(message);
                  if (!res)
                  {
                     // A false result undoes the recording, so the message counts as unhandled and
                     // a later delivery with the same id reaches a handler again.
                     _duplicateChecker.RemoveId(message.MessageId);
                  }
                  return res;
               }
            }
        }

        private readonly IMessagingService _messagingService;
        private readonly IDuplicateChecker _duplicateChecker;
        private readonly object _locker = new object();

        public DuplicateFilterMessagingServiceDecorator(IMessagingService messagingService)
        {
            // Each decorator gets its own checker, so ids recorded here are not seen by other
            // decorator instances.
            _duplicateChecker = new DuplicateChecker();
            _messagingService = messagingService;
        }

        public IDisposable Subscribe<TPayload>(Func<TPayload, bool> handler, string messageType, MessageReplayMode replayMode = MessageReplayMode.None)
        {
            return new Subscription<TPayload>(_messagingService, _duplicateChecker, handler, null, messageType, replayMode, _locker);
        }

        public IDisposable SubscribeRaw<TPayload>(Func<Message<TPayload>, bool> rawHandler, string messageType, MessageReplayMode replayMode = MessageReplayMode.None)
        {
            return new Subscription<TPayload>(_messagingService, _duplicateChecker, null, rawHandler, messageType, replayMode, _locker);
        }
    }
}
