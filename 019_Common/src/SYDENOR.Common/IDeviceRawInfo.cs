/*
 * Raw device and build facts: app versions, platform, resource format, supported ABIs, total
 * memory and free space.
 */
using SYDENOR.Common.Env;

namespace SYDENOR.Common
{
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
