/*
 * Request for a mega-bonus spin, sent with the fixed command spinMegaBonus.do.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using BRITEVEX.Shared.API.Model;

    public class SpinMegaBonusRequest : AuthenticatedRequestBase
    {
        public string userId;

        public string bonusType;

        public readonly string cmd = "spinMegaBonus.do";
    }
}
