namespace Messaging.Stomp
{
    /// <summary>How to close the STOMP session: the transport's own disconnect data.</summary>
    public sealed class StompDisconnectData<TTransportDisconnectData>
    {
        public StompDisconnectData(TTransportDisconnectData transportDisconnectData)
        {
            TransportDisconnectData = transportDisconnectData;
        }

        public TTransportDisconnectData TransportDisconnectData { get; }
    }
}
