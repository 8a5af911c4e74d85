using System;

namespace Messaging
{
    /// <summary>Told what happens to each message on its way from the connection to the subscribers.</summary>
    public interface IMessageLifecycleListener
    {
        void OnMessageParsedSuccessfully(string message, bool isRetry);

        void OnMessageFailedToParse(string message, bool isRetry, Exception exception);

        void OnMessageAcknowledgeAttempt(string message, bool isSuccessful);

        void OnMessagePassedToSubscriber(string message);
    }
}
