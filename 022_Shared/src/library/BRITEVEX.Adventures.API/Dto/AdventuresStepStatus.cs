/*
 * Step lifecycle statuses; Undefined is 0, so it is the default value.
 */
namespace BRITEVEX.Adventures.API.Dto
{
    public enum AdventuresStepStatus
    {
        Undefined,
        Created,
        InProgress,
        Completed
    }
}
