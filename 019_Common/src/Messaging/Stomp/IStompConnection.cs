using System;
using System.Threading;
using System.Threading.Tasks;
using Messaging.Stomp.Frames;

namespace Messaging.Stomp
{
    /// <summary>A STOMP session over a transport.</summary>
    public interface IStompConnection<TTransportConnectData, TTransportDisconnectData>
        : IConnection<StompConnectData<TTransportConnectData>, StompDisconnectData<TTransportDisconnectData>>
    {
        /// <summary>Raised for each frame the server sends after CONNECTED (heart-beats aside).</summary>
        event Action<StompMessage> MessageReceived;

        Task Send(StompFrame frame, CancellationToken cancellationToken);
    }
}
