/*
 * Private-clan join outcomes numbered implicitly from zero, starting at Active.
 */
namespace BRITEVEX.Clans.API.Model
{
    public enum PrivateClanJoinResult
    {
        Active = 0,
        Accepted,
        Declined,
        Error,
        ConnectionLost
    }
}
