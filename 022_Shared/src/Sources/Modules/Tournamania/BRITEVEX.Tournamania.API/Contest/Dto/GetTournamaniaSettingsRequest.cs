/*
 * Settings request with no fields of its own beyond AuthenticatedRequestBase.
 */
using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class GetTournamaniaSettingsRequest : AuthenticatedRequestBase
    {
    }
}
