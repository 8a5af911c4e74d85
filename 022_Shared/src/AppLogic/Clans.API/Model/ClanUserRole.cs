/*
 * Clan user roles; Guest is zero, so it is the default value.
 */
namespace BRITEVEX.Clans.API.Model
{
    public enum ClanUserRole
    {
        Guest = 0,
        Member = 1,
        Admin = 2
    }
}
