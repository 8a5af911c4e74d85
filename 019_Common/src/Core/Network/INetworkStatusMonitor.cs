namespace Core.Network
{
    public delegate void NetworkStatusChangedDelegate(NetworkStatus previous, NetworkStatus current);

    /// <summary>Watches the device's connection (the platform supplies it).</summary>
    public interface INetworkStatusMonitor
    {
        event NetworkStatusChangedDelegate Changed;

        NetworkStatus Status { get; }
    }
}
