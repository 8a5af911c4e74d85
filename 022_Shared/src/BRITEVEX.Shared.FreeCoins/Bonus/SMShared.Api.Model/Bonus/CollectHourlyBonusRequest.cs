/*
 * Request for collecting the hourly bonus. bonusType starts as SPECIAL_BONUS but can be changed,
 * while cmd is fixed.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using BRITEVEX.Shared.API.Model;

    public class CollectHourlyBonusRequest : AuthenticatedRequestBase
    {
        public string userId;

        public string bonusType = "SPECIAL_BONUS";

        public readonly string cmd = "collectBonus.do";
    }
}
