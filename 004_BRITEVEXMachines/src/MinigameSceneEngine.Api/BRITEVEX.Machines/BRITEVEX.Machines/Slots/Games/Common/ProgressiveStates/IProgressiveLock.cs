/*
 * Reports whether the progressive is unlocked and the minimum total bet to unlock it, with events
 * for lock-state change and initialization.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates
{
    public interface IProgressiveLock
    {
        bool IsProgressiveUnlocked { get; }

        double GetMinTotalBetForUnlock();

        event Action<ProgressiveLockState> ProgressiveStateChanged;

        event Action<ProgressiveLockState> ProgressiveStateInited;
    }
}
