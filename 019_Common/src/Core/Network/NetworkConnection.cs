namespace Core.Network
{
    public enum NetworkConnection
    {
        None,
        Wifi,
        Cellular,
    }
}
