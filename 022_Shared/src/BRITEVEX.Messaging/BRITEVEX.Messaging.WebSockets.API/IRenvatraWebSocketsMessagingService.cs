using Messaging;
using Messaging.WebSockets;
using System;

namespace BRITEVEX.Messaging.WebSockets
{
    /// <summary>
    /// Entry point for renvatra messaging framework with web sockets connection
    /// </summary>
    public interface IRenvatraWebSocketsMessagingService : IRenvatraMessagingService, IDisposable
    {
        /// <summary>
        /// Direct instance of <see cref="IWebSocketConnection"/>
        /// </summary>
        IWebSocketConnection UnderlyingConnection  { get; }

        /// <summary>
        /// Direct instance of <see cref="IWebSocketMessenger"/>
        /// </summary>
        IWebSocketMessenger UnderlyingMessenger  { get; }
    }
}
