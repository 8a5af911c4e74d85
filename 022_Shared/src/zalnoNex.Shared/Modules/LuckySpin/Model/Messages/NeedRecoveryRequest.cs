/*
 * Authenticated recovery check request carrying a user id string.
 */
namespace BRITEVEX.Shared.API.Model.LuckySpin
{
    public class NeedRecoveryRequest : AuthenticatedRequestBase
    {
        public string userId;
    }
}
