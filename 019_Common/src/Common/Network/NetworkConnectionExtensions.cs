namespace SYDENOR.Common.Network
{
    // Names other versions' callers give these connection kinds: not connected is None, Wi-Fi is the unmetered
    // connection. Named here rather than as enum aliases, so NetworkConnection.ToString (sent as the reach) keeps its names.
    public static class NetworkConnectionExtensions
    {
        extension(NetworkConnection)
        {
            public static NetworkConnection NotConnected => NetworkConnection.None;

            public static NetworkConnection WiFi => NetworkConnection.NonMetered;
        }
    }
}
