/*
 * Combinable start detector flags; None is 1, not 0, so Regular | Respin = 2 + 8 = 10.
 */
using System;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Detectors
{
    [Flags]
    public enum SlotStartDetectorType
    {
        None = 1 << 0,
        Regular = 1 << 1,
        FreeSpins = 1 << 2,
        Respin = 1 << 3,
        Bonus = 1 << 4,
    }      
}
