using System;

namespace EventBus.Extensions.RemoteApi
{
    /// <summary>
    /// Thrown by the commands proxy when no command is bound (or not yet bound) to the topic and event called;
    /// callers such as TopPanelProfileController catch it and carry on without the answer.
    /// </summary>
    public class BindingException : InvalidOperationException
    {
        public BindingException(string topic, string eventName, string message) : base(message)
        {
            Topic = topic;
            EventName = eventName;
        }

        public string Topic { get; }
        public string EventName { get; }
    }
}
