/*
 * Exposes the current network status and reports each change with the previous and the new value.
 */
namespace Core.Network
{
    public delegate void NetworkStatusChangedDelegate(NetworkStatus previous, NetworkStatus current);

    public interface INetworkStatusMonitor
    {
        event NetworkStatusChangedDelegate Changed;

        NetworkStatus Status { get; }
    }
}
