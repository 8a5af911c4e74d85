/*
 * Authenticated request naming a user and a bonus type.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using BRITEVEX.Shared.API.Model;

    public class GetMegaBonusRequest : AuthenticatedRequestBase
    {
        public string userId;

        public string bonusType;
    }
}
