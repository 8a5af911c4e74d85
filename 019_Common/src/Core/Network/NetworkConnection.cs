namespace Core.Network
{
    public enum NetworkConnection
    {
        None,
        Wifi,
        Cellular,
        // another version's name of no network interface (IdServiceDecorator)
        No = None,
        // another version's name of the wifi connection (IdServiceWithNetworkDecorator)
        WiFi = Wifi,
    }
}
