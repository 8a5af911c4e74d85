/*
 * Authenticated request carrying one string field and a fixed command name.
 */
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Auth
{
    public class UpdateAdxInfoRequest : AuthenticatedRequestBase
    {
        public string creative_string;

        public readonly string cmd = "UPDATE_ADX_INFO";
    }
}
