/*
 * Converts client and credential information into a ClientType, a display name or an OS family,
 * using static lookup tables and the current device info.
 */
using SYDENOR.Common.Env;
using SYDENOR.Common.Model;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.UserService.Model;

namespace BRITEVEX.Shared.UserService.Service
{
    public class ClientTypeConvertor : IClientTypeConvertor
    {
        public string ClientTypeToName(ClientType clientType)
        {
            // The indexer throws KeyNotFoundException for a client type that
            // ClientTypeToNameMapping does not list.
            return ClientTypeToNameMapping.Map[clientType];
        }

        public OsFamily ClientTypeToOsFamily(ClientType clientType)
        {
            return ClientTypeToOsFamilyMapping.Map[clientType];
        }

        /// <summary>
        /// The credential type selects which device-info field gives the client type. Standalone
        /// and any unlisted credential type both use the standalone value. The standalone and
        /// social-network values are cast to ClientType, while the one-connect value is returned as
        /// it is.
        /// </summary>
        public ClientType CredentialToClientType(CredentialType credentialType, IDeviceInfo deviceInfo)
        {
            switch (credentialType)
            {
                case CredentialType.Standalone:
                    return (ClientType)deviceInfo.StandaloneClientType;
                case CredentialType.SocialNetwork:
                    return (ClientType)deviceInfo.SocialNetworkClientType;
                case CredentialType.OneConnect:
                    return deviceInfo.OneConnectClientType;
                default:
                    return (ClientType)deviceInfo.StandaloneClientType;
            }
        }
    }
}
