using SYDENOR.Common.Env;

namespace SYDENOR.Common
{
    /// <summary>What the device reports about itself and the installed build (each platform supplies it).</summary>
    public interface IDeviceRawInfo
    {
        string ApplicationVersion { get; }

        string ApplicationFullVersion { get; }

        PlatformType PlatformType { get; }

        ResourceFormat ResourceFormat { get; }

        string[] SupportedAbis { get; }

        long TotalMemory { get; }

        long AvailableFreeSpace { get; }
    }
}
