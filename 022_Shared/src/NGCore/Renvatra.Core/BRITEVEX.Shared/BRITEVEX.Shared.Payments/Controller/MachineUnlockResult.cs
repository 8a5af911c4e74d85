/*
 * Holds two flags for a machine unlock outcome: unlocked and play now.
 */
namespace BRITEVEX.Shared.Payments.Controller
{
    public class MachineUnlockResult
    {
        public bool IsUnlocked;
        public bool PlayNow;
    }
}
