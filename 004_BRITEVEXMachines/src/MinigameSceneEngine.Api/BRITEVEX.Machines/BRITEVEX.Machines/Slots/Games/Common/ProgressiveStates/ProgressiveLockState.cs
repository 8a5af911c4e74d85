/*
 * Locked is zero and so the default; Unlocked is one.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates
{
    public enum ProgressiveLockState
    {
        Locked = 0,
        Unlocked = 1
    }
}
