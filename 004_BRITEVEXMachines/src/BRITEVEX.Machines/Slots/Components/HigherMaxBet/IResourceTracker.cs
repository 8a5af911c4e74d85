/*
 * Reports through a single read-only flag whether a tracked resource is available right now.
 */
namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public interface IResourceTracker
    {
        bool ResourceAvailable { get; }
    }
}
