/*
 * Carries a single flag, availableInSa, from the settings response.
 */
namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class GetTournamaniaSettingsResponse
    {
        public bool availableInSa;
    }
}
