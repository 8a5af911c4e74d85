/*
 * String values for a reward's type; ClanChestsModel selects the reward typed ELIGIBLE.
 */
namespace BRITEVEX.Clans.API.Chests.Model
{
    public class ClanChestsRewardType
    {
        public const string Eligible = "ELIGIBLE";
        public const string Compensation = "COMPENSATION";
    }
}
