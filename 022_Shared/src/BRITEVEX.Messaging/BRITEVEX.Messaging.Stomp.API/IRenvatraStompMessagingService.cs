using Messaging;
using Messaging.Stomp;
using System;

namespace BRITEVEX.Messaging.Stomp
{
    /// <summary>
    /// Entry point for renvatra messaging framework with stomp-over-sockets connection
    /// </summary>
    public interface IRenvatraStompMessagingService : IRenvatraMessagingService, IDisposable
    {
        /// <summary>
        /// Direct instance of <see cref="IStompMessenger"/>
        /// </summary>
        IStompMessenger UnderlyingMessenger { get; }

        /// <summary>
        /// Direct instance of <see cref="IStompOverWebSocketsConnection"/>
        /// </summary>
        IStompOverWebSocketsConnection UnderlyingConnection { get; }
    }
}
