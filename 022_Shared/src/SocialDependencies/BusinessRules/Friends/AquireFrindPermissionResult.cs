/*
 * Permission request outcomes: Cancel 0, Accept 1 and Denied 2.
 */
namespace BRITEVEX.Shared.Friends
{
    public enum AquireFrindPermissionResult
    {
        Cancel,

        Accept,

        Denied	
    }
}
