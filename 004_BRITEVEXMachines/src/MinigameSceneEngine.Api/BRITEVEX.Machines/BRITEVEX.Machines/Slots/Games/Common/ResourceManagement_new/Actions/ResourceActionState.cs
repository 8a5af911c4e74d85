/*
 * Created is an alias of None, so both name the zero, default value.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions
{
    public enum ResourceActionState
    {
        None,
        ProcessingStarted,
        Run,
        HandlingResultStarted,
        Finished,
        Created = None
    }
}
