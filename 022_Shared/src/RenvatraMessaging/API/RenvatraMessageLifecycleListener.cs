/*
 * Forwards each message-lifecycle callback to analytics as one event built by ES, so parse,
 * acknowledge and hand-off outcomes can be tracked per message.
 */
using System;
using Messaging;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Messaging
{
    public class RenvatraMessageLifecycleListener : IMessageLifecycleListener
    {
        /// <summary>
        /// The retry flag is sent as the string "1" or "0", not as a bool.
        /// </summary>
        private const string FalseValue = "0";
        private const string TrueValue = "1";

        private readonly RenvatraAnalytics _analytics;

        public RenvatraMessageLifecycleListener(RenvatraAnalytics analytics)
        {
            _analytics = analytics;
        }

        public void OnMessageParsedSuccessfully(string message, bool isRetry)
        {
            _analytics.LogEvent(ES.MessageParsedSuccessfullyEvent(message, isRetry ? TrueValue : FalseValue));
        }

        public void OnMessageFailedToParse(string message, bool isRetry, Exception exception)
        {
            // Logs the exception's stack trace rather than its message, so exception must not be
            // null.
            _analytics.LogEvent(ES.MessageParseErrorEvent(message, exception.StackTrace, isRetry ? TrueValue : FalseValue));
        }

        public void OnMessageAcknowledgeAttempt(string message, bool isSuccessful)
        {
            // Success and failure go to two separate event types rather than one event with a
            // flag.
            if (isSuccessful)
                _analytics.LogEvent(ES.MessageAcknowledgeSuccessfulEvent(message));
            else
                _analytics.LogEvent(ES.MessageAcknowledgeFailedEvent(message));
        }

        public void OnMessagePassedToSubscriber(string message)
        {
            _analytics.LogEvent(ES.MessagePassedToSubscriberEvent(message));
        }
    }
}
