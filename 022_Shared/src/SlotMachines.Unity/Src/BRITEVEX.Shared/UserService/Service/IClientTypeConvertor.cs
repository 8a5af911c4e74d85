/*
 * Maps a client type to a name and an OS family, and derives a client type from a credential type
 * plus device info.
 */
using SYDENOR.Common.Env;
using SYDENOR.Common.Model;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.UserService.Model;

namespace BRITEVEX.Shared.UserService.Service {
    public interface IClientTypeConvertor {
        string ClientTypeToName(ClientType clientType);
        OsFamily ClientTypeToOsFamily(ClientType clientType);
        ClientType CredentialToClientType(CredentialType credentialType, IDeviceInfo deviceInfo);
    }
}
