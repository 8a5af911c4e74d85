/*
 * Where a clan join started; values are implicit, List being zero.
 */
namespace BRITEVEX.Clans.API.Model
{
    public enum SourceOfJoiningClan
    {
        List,
        Invite,
        Search
    }
}
