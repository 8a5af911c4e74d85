/*
 * Clan visibility type; Public is zero and so the default value.
 */
namespace BRITEVEX.Clans.API.Model
{
    public enum ClanType
    {
        Public = 0,
        Private = 1
    }
}
