/*
 * Contract for a STOMP connection over any transport: it connects and disconnects with
 * STOMP-wrapped transport data, sends frames, and raises MessageReceived for each incoming
 * message.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Messaging.Stomp.Frames;

namespace Messaging.Stomp
{
    public interface IStompConnection<TTransportConnectData, TTransportDisconnectData>
        : IConnection<StompConnectData<TTransportConnectData>, StompDisconnectData<TTransportDisconnectData>>
    {
        event Action<StompMessage> MessageReceived;

        Task Send(StompFrame frame, CancellationToken cancellationToken);
    }
}
