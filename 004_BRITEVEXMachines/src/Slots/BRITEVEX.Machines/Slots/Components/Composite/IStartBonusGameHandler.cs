/*
 * Handles bonus entry from current and previous responses, on both the normal and the recovery
 * path, each returning a bool.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    public interface IStartBonusGameHandler
    {
        bool HandleBonusEntered(SpinResponseEx current, SpinResponseEx previous);
        bool HandleBonusRecoveryEntered(SpinResponseEx current, SpinResponseEx previous);
    }
}
