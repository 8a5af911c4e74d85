using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    // The contest server's settings call (LobbyApi.GetTournamaniaSettings); answered by GetTournamaniaSettingsResponse.
    public class GetTournamaniaSettingsRequest : AuthenticatedRequestBase
    {
    }
}
