/*
 * Request for a bonus spin, sent with the fixed command spinBonus.do.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using BRITEVEX.Shared.API.Model;

    public class SpinBonusRequest : AuthenticatedRequestBase
    {
        public string userId;

        public string bonusType;

        public readonly string cmd = "spinBonus.do";
    }
}
