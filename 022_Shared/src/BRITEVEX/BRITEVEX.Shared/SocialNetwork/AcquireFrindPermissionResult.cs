/*
 * Friend permission outcome: Cancel 0 (the default), Accept 1, Denied 2.
 */
namespace BRITEVEX.Shared.SocialNetwork
{
    public enum AcquireFrindPermissionResult
    {
        Cancel,
        Accept,
        Denied
    }
}
