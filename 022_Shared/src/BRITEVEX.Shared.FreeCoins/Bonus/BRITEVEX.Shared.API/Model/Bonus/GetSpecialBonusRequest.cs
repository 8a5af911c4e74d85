/*
 * Request that asks about the hourly bonus under the fixed command checkForHourlyBonus.do.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using BRITEVEX.Shared.API.Model;

    public class GetSpecialBonusRequest : AuthenticatedRequestBase
    {
        public string userId;

        public string user_sn_id;

        public readonly string cmd = "checkForHourlyBonus.do";
    }
}
