/*
 * Cellular generation; Unknown is the default and is used for non-cellular connections.
 */
namespace Core.Network
{
    public enum MobileNetworkType
    {
        Unknown,
        Mobile2G,
        Mobile3G,
        Mobile4G,
    }
}
