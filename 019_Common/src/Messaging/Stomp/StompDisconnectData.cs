/*
 * Wraps the transport's disconnect data so it can travel as STOMP disconnect data.
 */
namespace Messaging.Stomp
{
    public sealed class StompDisconnectData<TTransportDisconnectData>
    {
        public StompDisconnectData(TTransportDisconnectData transportDisconnectData)
        {
            TransportDisconnectData = transportDisconnectData;
        }

        public TTransportDisconnectData TransportDisconnectData { get; }
    }
}
