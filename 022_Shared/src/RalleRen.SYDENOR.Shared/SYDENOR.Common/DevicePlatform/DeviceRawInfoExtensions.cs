/*
 * Builds a version string from the application's full version followed by " #" and the revision
 * component of this assembly's version.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SYDENOR.Common
{
    public static class DeviceRawInfoExtensions
    {
        public static string GetFullVersion(this IDeviceRawInfo deviceInfo)
        {
            return deviceInfo.ApplicationFullVersion + " #" + typeof(DeviceRawInfoExtensions).GetTypeInfo().Assembly.GetName().Version.Revision;
        }
    }
}
