namespace Core.Network
{
    /// <summary>Generation of the cellular network (Unknown when not on cellular or not told).</summary>
    public enum MobileNetworkType
    {
        Unknown,
        Mobile2G,
        Mobile3G,
        Mobile4G,
    }
}
