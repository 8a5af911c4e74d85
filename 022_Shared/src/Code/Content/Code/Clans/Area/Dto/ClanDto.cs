/*
 * Plain clan record with public lower-camel fields; WithError is one shared instance with all
 * fields at their defaults.
 */
namespace BRITEVEX.Clans.API.Model.Dto
{
    public class ClanDto
    {
        public string clanId;
        public string name;
        public string description;
        public string avatarId;
        public string type;
        public long createdTsMillis;
        public int minTierToJoin;
        public ClanJoinRestrictionsDto joinRestrictions;
        public int memberCapacity;
        public int memberCount;

        /// <summary>
        /// A single shared object, so any write to its fields is seen by every holder of WithError.
        /// </summary>
        public static readonly ClanDto WithError = new ClanDto();
    }
}
