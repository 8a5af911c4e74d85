/*
 * Reports the current and the last successful network connection kind, raises events when the
 * connection or the proxy changes, and lets callers request a new check.
 */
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
        /// <summary>
        /// Only four distinct values exist; the names below alias them. For example, Cellular and
        /// HSPAType both equal Metered, and Wifi and WiFi both equal NonMetered.
        /// </summary>
        Undefined,
        None,
        Metered,
        NonMetered,
        // value chosen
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
