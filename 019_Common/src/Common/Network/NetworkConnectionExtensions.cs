namespace SYDENOR.Common.Network
{
    public static class NetworkConnectionExtensions
    {
        extension(NetworkConnection)
        {
            public static NetworkConnection NotConnected => NetworkConnection.None;

            public static NetworkConnection WiFi => NetworkConnection.NonMetered;
        }
    }
}
