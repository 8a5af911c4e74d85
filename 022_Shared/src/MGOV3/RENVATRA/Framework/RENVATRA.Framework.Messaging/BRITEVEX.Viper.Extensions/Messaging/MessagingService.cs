/*
 * Adapts the messenger of an IRenvatraMessagingService to IMessagingService. Connection events and
 * IsConnected forward to the wrapped service. Each Subscribe or SubscribeRaw builds a nested
 * Subscription, which subscribes to the messenger asynchronously. Its handler marshals the
 * caller's handler through IThreadEnvironment and hands back a task that completes with the
 * handler's boolean result.
 */
using System;
using System.Threading.Tasks;
using Messaging;
using Evtero.Threading;
using BRITEVEX.Messaging;
using XLog;

namespace BRITEVEX.Viper.Extensions.Messaging
{
    public class MessagingService : IMessagingService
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

        private class Subscription<TPayload> : IDisposable
        {
            private readonly IMessenger _messenger;
            private readonly Func<TPayload, bool> _handler;
            private readonly Func<Message<TPayload>, bool> _rawHandler;
            private readonly IThreadEnvironment _environment;
            /// <summary>
            /// Holds the handler as one delegate instance, which is passed to the messenger.
            /// </summary>
            private readonly Func<Message<TPayload>, Task<bool>> _internalHandler;
            private IDisposable _internalSub;

            public Subscription(IMessenger messenger, IThreadEnvironment environment, Func<TPayload, bool> handler, Func<Message<TPayload>, bool> rawHandler, string message,
                MessageReplayMode replayMode)
            {
                _messenger = messenger;
                _environment = environment;
                _handler = handler;
                _rawHandler = rawHandler;
                // Assigned before Subscribe, so the messenger never receives a null handler.
                _internalHandler = MessengerHandler;
                Subscribe(message, replayMode);
            }

            public void Dispose()
            {
                _internalSub?.Dispose();
            }

            /// <summary>
            /// async void lets the constructor start the subscription without waiting for it.
            /// _internalSub stays null until the awaited call returns, and failures are logged here
            /// because no caller can observe them.
            /// </summary>
            private async void Subscribe(string message, MessageReplayMode replayMode)
            {
                try
                {
                    _internalSub = await _messenger.Subscribe<TPayload>(_internalHandler, message, replayMode);
                }
                catch (Exception e)
                {
                    // Uses the outer class's static logger, which the nested class can reach.
                    Log.Error($"Subscription to {message} failed", e);
                }
            }

            /// <summary>
            /// The returned task completes only when the marshalled callback has run and set its
            /// result.
            /// </summary>
            private Task<bool> MessengerHandler(Message<TPayload> message)
            {
                var tcs = new TaskCompletionSource<bool>();
                // tcs is passed as the callback's state, so innerTcs is that same completion
                // source.
                _environment.MarshalAsync(innerTcs =>
                {
                    // The raw handler is used when present; the caller always supplies exactly one
                    // of the two handlers.
                    bool res = _rawHandler != null ? _rawHandler(message) : _handler(message.Payload);
                    innerTcs.SetResult(res);
                }, tcs);
                return tcs.Task;
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(MessagingService));

        private readonly IRenvatraMessagingService _messagingService;
        private readonly IMessenger _messenger;
        private readonly IThreadEnvironment _environment;

        public MessagingService(IRenvatraMessagingService messagingService, IThreadEnvironment environment)
        {
            _messagingService = messagingService;
            // The messenger is read once, here, and every subscription uses that instance.
            _messenger = messagingService.Messenger;
            _environment = environment;
        }

        public IDisposable Subscribe<TPayload>(Func<TPayload, bool> handler, string messageType, MessageReplayMode replayMode = MessageReplayMode.None)
        {
            return new Subscription<TPayload>(_messenger, _environment, handler, null, messageType, replayMode);
        }

        public IDisposable SubscribeRaw<TPayload>(Func<Message<TPayload>, bool> rawHandler, string messageType, MessageReplayMode replayMode = MessageReplayMode.None)
        {
            return new Subscription<TPayload>(_messenger, _environment, null, rawHandler, messageType, replayMode);
        }
    }
}
