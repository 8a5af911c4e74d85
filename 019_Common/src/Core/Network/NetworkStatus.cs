/*
 * Immutable pair of connection kind and cellular generation; a default instance has None and is
 * not connected.
 */
namespace Core.Network
{
    public struct NetworkStatus
    {
        public NetworkStatus(NetworkConnection connection, MobileNetworkType type = MobileNetworkType.Unknown)
        {
            Connection = connection;
            // The generation is kept only for cellular; for example, (Wifi, Mobile4G) stores
            // Unknown.
            Type = connection == NetworkConnection.Cellular ? type : MobileNetworkType.Unknown;
        }

        public NetworkConnection Connection { get; }

        public MobileNetworkType Type { get; }

        public bool IsConnected => Connection != NetworkConnection.None;

        public override string ToString()
        {
            // Gives, for example, "Cellular/Mobile4G", or just the connection name when no
            // generation is known.
            return Connection == NetworkConnection.Cellular && Type != MobileNetworkType.Unknown
                ? Connection + "/" + Type
                : Connection.ToString();
        }
    }
}
