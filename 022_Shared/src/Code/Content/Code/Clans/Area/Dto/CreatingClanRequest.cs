/*
 * Fields sent to create a clan: name, description, avatar, type and join restrictions.
 */
namespace BRITEVEX.Clans.API.Model.Dto
{
    public class CreatingClanRequest
    {
        public string name;
        public string description;
        public string avatarId;
        public string type;
        public ClanJoinRestrictionsDto joinRestrictions;
    }
}
