/*
 * Join restriction data for a clan, whose minimum tier defaults to 1 when not set.
 */
namespace BRITEVEX.Clans.API.Model.Dto
{
    public class ClanJoinRestrictionsDto
    {
        public int minTierToJoin = 1;
    }
}
