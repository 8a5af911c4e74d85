/*
 * Step states: Completed is 0, the default, then Current and Locked.
 */
namespace BRITEVEX.Adventures.API.Dto
{
    public enum AdventuresStepState
    {
        Completed,
        Current,
        Locked
    }
}
