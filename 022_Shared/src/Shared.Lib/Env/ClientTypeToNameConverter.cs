/*
 * Extension that turns a ClientType into its name by indexing ClientTypeToNameMapping.Map with the
 * value.
 */
using SYDENOR.Common.Model;

namespace SYDENOR.Common.Env
{
    public static class ClientTypeToNameConverter
    {
        public static string ToClientTypeName(this ClientType clientType)
        {
            return ClientTypeToNameMapping.Map[clientType];
        }
    }
}
