/*
 * Credential kinds valued 0 and 3; values 1 and 2 have no name.
 */
namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public enum CredentialType
    {
        Standalone = 0,
        SocialNetwork = 3,
    }
}
