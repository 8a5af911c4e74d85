/*
 * Read-only device description: app version, unique id, OS name and version, device name, model,
 * maker and carrier, screen density, memory and free space as Int64, and a Double time-zone
 * offset. It also holds HD and ad-tracking flags, three client types, platform, server and offer
 * platform types, hardware and resource device types, config prefixes and a payment method.
 */
using System;
using SYDENOR.Common.Env;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Server.Model;

namespace BRITEVEX.Shared.Common
{
    public interface IDeviceInfo
    {
        string ApplicationVersion { get; }

        string DeviceUniqueIdentifier { get; }
        string OsName { get; }

        string DeviceName { get; }

        string OsVersion { get; }

        string Model { get; }

        string Manufacturer { get; }

        string Carrier { get; }

        float ScreenDensity { get; }

        Int64 TotalMemory { get; }

        Int64 MemoryUsage { get; }

        Int64 AvailableFreeSpace { get; }

        Double TimeZoneOffset { get; }
        
        Boolean NeedHDResources { get; }

        Boolean IsLimitAdTrackingEnabled { get; }

        ClientType StandaloneClientType { get; }

        ClientType SocialNetworkClientType { get; }

        /// <summary>
        /// Spelled out as SYDENOR.Common.Model.ClientType, unlike the unqualified ClientType of the
        /// two properties above.
        /// </summary>
        SYDENOR.Common.Model.ClientType OneConnectClientType { get; }

        PlatformType PlatformType { get; }

        ServerPlatformType ServerPlatformType { get; }

        PoPlatformType PoPlatformType { get; }

        string ServerPlatformName { get; }

        DeviceType HardwareDeviceType { get; }

        DeviceType ResourcesDeviceType { get; }

        string[] PlatformConfigPrefixes { get; }

        /// <summary>
        /// Uses the PaymentMethods enum (Default 0 and ids 5, 6, 8, 12, 18), not PaymentMethod.
        /// </summary>
        PaymentMethods PaymentMethod { get; }
    }
}
