/*
 * Outcome of a resource action; None, zero, is the default.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions
{
    public enum ResourceResult
    {
        None,
        Run,
        Completed,
        Skipped
    }
}
