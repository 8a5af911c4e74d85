/*
 * Authenticated request carrying the bonus types and the user id to query settings for.
 */
using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.Shared.API.Bonus
{
    public class GetBonusSettingsRequest : AuthenticatedRequestBase
    {
        public string bonusTypes;
        public string userId;
    }
}
