/*
 * Declares callbacks for a message's stages: parse success or failure, acknowledge attempts and
 * hand-off to a subscriber, each given a text description.
 */
using System;

namespace Messaging
{
    public interface IMessageLifecycleListener
    {
        void OnMessageParsedSuccessfully(string message, bool isRetry);

        void OnMessageFailedToParse(string message, bool isRetry, Exception exception);

        void OnMessageAcknowledgeAttempt(string message, bool isSuccessful);

        void OnMessagePassedToSubscriber(string message);
    }
}
