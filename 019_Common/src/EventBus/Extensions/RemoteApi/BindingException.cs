/*
 * Thrown by EventBusCommandsProxy.Execute when no binder answered a call. It carries the topic and
 * event name and can be caught as InvalidOperationException.
 */
using System;

namespace EventBus.Extensions.RemoteApi
{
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
