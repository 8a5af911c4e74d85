/*
 * Turns raw messages into typed messages for subscribers keyed by message type. The constructor
 * subscribes OnRawMessage to the raw messenger; each raw message is filtered, parsed once, added
 * to a history holding the latest 16 of its type, and delivered to every subscription whose key
 * equals its type, each converting the payload to its own type. The subscription list and the
 * history share _locker, while handlers are awaited outside it, one after another. A new
 * subscription can first receive messages from the history, chosen by its replay mode, before
 * Subscribe returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Messaging
{
    public class Messenger<TRawMessage, TRawPayload> : IMessenger, IDisposable
    {
        /// <summary>
        /// History cap per message type; the 17th message of a type pushes out the oldest.
        /// </summary>
        private const int KeptMessagesPerType = 16;
        /// <summary>
        /// Window for MessagesSentDuringTheLastSecond, measured back from the moment of
        /// subscribing.
        /// </summary>
        private static readonly TimeSpan LastSecond = TimeSpan.FromSeconds(1);

        private readonly IRawMessenger<TRawMessage> _rawMessenger;
        private readonly IMessageConverter<TRawMessage, TRawPayload> _converter;
        private readonly IMessageLifecycleListener _lifecycleListener;
        /// <summary>
        /// Optional; when null, every raw message goes on to parsing.
        /// </summary>
        private readonly Predicate<TRawMessage> _filter;
        private readonly object _locker = new object();
        private readonly List<ISubscription> _subscriptions = new List<ISubscription>();
        /// <summary>
        /// History by message type; each list is oldest first and never longer than
        /// KeptMessagesPerType.
        /// </summary>
        private readonly Dictionary<string, List<ReceivedMessage>> _received = new Dictionary<string, List<ReceivedMessage>>();
        /// <summary>
        /// Kept in a field so that Dispose unsubscribes the same delegate that the constructor
        /// subscribed.
        /// </summary>
        private readonly Func<TRawMessage, Task<bool>> _rawHandler;

        public Messenger(IRawMessenger<TRawMessage> rawMessenger, IMessageConverter<TRawMessage, TRawPayload> converter,
            IMessageLifecycleListener lifecycleListener, Predicate<TRawMessage> filter)
        {
            _rawMessenger = rawMessenger;
            _converter = converter;
            _lifecycleListener = lifecycleListener;
            _filter = filter;
            _rawHandler = OnRawMessage;
            _rawMessenger.Subscribe(_rawHandler, MessageReplayMode.None);
        }

        public async Task<IDisposable> Subscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler, string subscriptionKey,
            MessageReplayMode replayMode = MessageReplayMode.None)
        {
            var subscription = new Subscription<TPayload>(this, subscriptionKey, asyncHandler);
            List<ParsedRawMessage<TRawMessage, TRawPayload>> replayed;
            // Adding the subscription and choosing the replay under one lock means a message is
            // either replayed from the history or delivered live, never both, because OnRawMessage
            // stores and snapshots subscribers under the same lock.
            lock (_locker)
            {
                _subscriptions.Add(subscription);
                replayed = ToReplay(subscriptionKey, replayMode);
            }

            // Replay runs outside the lock, awaiting each message in order; the handlers' results
            // are ignored.
            foreach (var message in replayed)
                await subscription.Deliver(message);

            return new SubscriptionToken<TPayload>(this, asyncHandler);
        }

        public void Unsubscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler)
        {
            // Matches by delegate equality across all keys, so every subscription with this
            // handler is removed whatever its key.
            lock (_locker)
                _subscriptions.RemoveAll(s => Equals(s.Handler, asyncHandler));
        }

        /// <summary>
        /// Clears subscribers and history under the lock, then detaches from the raw messenger
        /// outside it.
        /// </summary>
        public void Dispose()
        {
            lock (_locker)
            {
                _subscriptions.Clear();
                _received.Clear();
            }
            _rawMessenger.Unsubscribe(_rawHandler);
        }

        /// <summary>
        /// Returns true when at least one subscriber's handler returned true; filtered, unparseable
        /// or unclaimed messages give false.
        /// </summary>
        private async Task<bool> OnRawMessage(TRawMessage rawMessage)
        {
            if (_filter != null && !_filter(rawMessage))
                return false;

            ParsedRawMessage<TRawMessage, TRawPayload> parsed;
            try
            {
                parsed = _converter.GetParsedRawMessage(rawMessage);
            }
            catch (MessageConvertException e)
            {
                _lifecycleListener?.OnMessageFailedToParse(Convert.ToString(rawMessage), false, e);
                return false;
            }
            _lifecycleListener?.OnMessageParsedSuccessfully(parsed.MessageType, false);

            ISubscription[] subscribers;
            lock (_locker)
            {
                // Stored before delivery, even with no subscribers, so a later subscriber can
                // replay it.
                Keep(parsed);
                // Snapshot taken so delivery runs without the lock and is unaffected by
                // subscribing or unsubscribing meanwhile.
                subscribers = _subscriptions.Where(s => s.Key == parsed.MessageType).ToArray();
            }

            var taken = false;
            // Every matching subscriber receives the message even after one returns true; |= keeps
            // any true. An exception from a handler ends the loop and propagates.
            foreach (var subscriber in subscribers)
                taken |= await subscriber.Deliver(parsed);
            return taken;
        }

        /// <summary>
        /// The caller holds _locker. Example: with 16 kept, adding one makes 17 and RemoveAt(0)
        /// drops the oldest, leaving 16.
        /// </summary>
        private void Keep(ParsedRawMessage<TRawMessage, TRawPayload> parsed)
        {
            if (!_received.TryGetValue(parsed.MessageType, out var kept))
                _received[parsed.MessageType] = kept = new List<ReceivedMessage>();
            kept.Add(new ReceivedMessage(DateTime.UtcNow, parsed));
            if (kept.Count > KeptMessagesPerType)
                kept.RemoveAt(0);
        }

        /// <summary>
        /// The caller holds _locker; messageType is the new subscription's key. Every path returns
        /// a new list, so the caller can walk it after releasing the lock.
        /// </summary>
        private List<ParsedRawMessage<TRawMessage, TRawPayload>> ToReplay(string messageType, MessageReplayMode replayMode)
        {
            if (!_received.TryGetValue(messageType, out var kept) || kept.Count == 0)
                return new List<ParsedRawMessage<TRawMessage, TRawPayload>>();

            switch (replayMode)
            {
                case MessageReplayMode.LastMessage:
                case MessageReplayMode.ReplayLast:
                    // Both modes replay only the newest kept message.
                    return new List<ParsedRawMessage<TRawMessage, TRawPayload>> { kept[kept.Count - 1].Message };
                case MessageReplayMode.MessagesSentDuringTheLastSecond:
                    // Example: subscribing at time t replays the kept messages received at t minus
                    // one second or later, oldest first.
                    var since = DateTime.UtcNow - LastSecond;
                    return kept.Where(m => m.ReceivedAt >= since).Select(m => m.Message).ToList();
                case MessageReplayMode.Flattened:
                    // All kept messages of the type, oldest first, at most 16.
                    return kept.Select(m => m.Message).ToList();
                // None and every other mode replay nothing.
                default:
                    return new List<ParsedRawMessage<TRawMessage, TRawPayload>>();
            }
        }

        /// <summary>
        /// Non-generic view, so subscriptions with different payload types share one list.
        /// </summary>
        private interface ISubscription
        {
            string Key { get; }
            /// <summary>
            /// Compared for equality when unsubscribing.
            /// </summary>
            Delegate Handler { get; }
            Task<bool> Deliver(ParsedRawMessage<TRawMessage, TRawPayload> parsed);
        }

        private sealed class Subscription<TPayload> : ISubscription
        {
            private readonly Messenger<TRawMessage, TRawPayload> _owner;
            private readonly Func<Message<TPayload>, Task<bool>> _handler;

            public Subscription(Messenger<TRawMessage, TRawPayload> owner, string key, Func<Message<TPayload>, Task<bool>> handler)
            {
                _owner = owner;
                Key = key;
                _handler = handler;
            }

            public string Key { get; }

            public Delegate Handler => _handler;

            /// <summary>
            /// Converts the shared parsed message to this subscription's payload type. A
            /// MessageConvertException is reported and counts as not taken; other exceptions,
            /// including the handler's, propagate to the caller.
            /// </summary>
            public async Task<bool> Deliver(ParsedRawMessage<TRawMessage, TRawPayload> parsed)
            {
                TPayload payload;
                try
                {
                    payload = _owner._converter.GetPayload<TPayload>(parsed);
                }
                catch (MessageConvertException e)
                {
                    _owner._lifecycleListener?.OnMessageFailedToParse(parsed.MessageType, false, e);
                    return false;
                }

                _owner._lifecycleListener?.OnMessagePassedToSubscriber(parsed.MessageType);
                return await _handler(new Message<TPayload>(parsed.MessageId, parsed.MessageType, payload));
            }
        }

        /// <summary>
        /// History entry: the UTC arrival time, read by the last-second replay, and the parsed
        /// message.
        /// </summary>
        private struct ReceivedMessage
        {
            public readonly DateTime ReceivedAt;
            public readonly ParsedRawMessage<TRawMessage, TRawPayload> Message;

            public ReceivedMessage(DateTime receivedAt, ParsedRawMessage<TRawMessage, TRawPayload> message)
            {
                ReceivedAt = receivedAt;
                Message = message;
            }
        }
    }
}
