using System;

namespace Messaging.Stomp
{
    public interface IStompSettings
    {
        /// <summary>The ack mode of the subscriptions ("auto", "client" or "client-individual").</summary>
        string AcknowledgeMode { get; }

        /// <summary>How long to wait for CONNECTED and for a receipt.</summary>
        TimeSpan ResponseTimeout { get; }
    }
}
