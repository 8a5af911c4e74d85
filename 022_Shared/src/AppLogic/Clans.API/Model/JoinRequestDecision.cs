/*
 * Decision on a clan join request; Unknown is the zero default.
 */
namespace BRITEVEX.Clans.API.Model
{
    public enum JoinRequestDecision
    {
        Unknown = 0,
        Allowed = 1,
        Rejected = 2
    }
}
