namespace SYDENOR.Common.Network
{
    public interface INetworkConnectionManager
    {
        event NetworkConnectionChangedDelegate Changed;

        event ProxyChangedDelegate ProxyChanged;

        NetworkConnection LastSucceededConnectionType { get; }

        NetworkConnection ConnectionType { get; }

        void CheckConnection();
    }

    public enum NetworkConnection
    {
        Undefined,
        None,
        Metered,
        NonMetered,
        // Names of the top panel's connection icon and GameLaunchController's download question: wifi is the unmetered
        // connection, cellular (3G, HSPA) the metered one, and a lost connection the undefined one (None stays "no network").
        // value chosen: no file of the sources gives it
        Wifi = NonMetered,
        Cellular = Metered,
        HSPAType = Metered,
        Disconnected = Undefined,
        NotConnected = None,
        WiFi = NonMetered,
    }

    public delegate void NetworkConnectionChangedDelegate(NetworkConnection previous, NetworkConnection current);

    public delegate void ProxyChangedDelegate(string host, int port);
}
