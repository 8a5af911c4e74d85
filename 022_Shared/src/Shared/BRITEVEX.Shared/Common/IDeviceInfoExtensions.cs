/*
 * Joins the application version with this assembly's revision number; for example, "2.1" and
 * revision 37 give "2.1 #37".
 */
using System.Reflection;

namespace BRITEVEX.Shared.Common
{
    public static class IDeviceInfoExtensions
    {
        public static string GetFullVersion(this IDeviceInfo deviceInfo)
        {
            return deviceInfo.ApplicationVersion + " #" + typeof (IDeviceInfoExtensions).GetTypeInfo().Assembly.GetName().Version.Revision;
        }
    }
}
