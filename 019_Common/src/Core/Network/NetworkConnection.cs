/*
 * Connection kind; No and WiFi are aliases equal to None and Wifi.
 */
namespace Core.Network
{
    public enum NetworkConnection
    {
        None,
        Wifi,
        Cellular,
        No = None,
        WiFi = Wifi,
    }
}
