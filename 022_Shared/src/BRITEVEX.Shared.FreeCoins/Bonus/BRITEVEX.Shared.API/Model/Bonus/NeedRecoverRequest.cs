/*
 * Authenticated request that carries only a user id besides its inherited fields.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using BRITEVEX.Shared.API.Model;

    public class NeedRecoverRequest : AuthenticatedRequestBase
    {
        public string userId;
    }
}
