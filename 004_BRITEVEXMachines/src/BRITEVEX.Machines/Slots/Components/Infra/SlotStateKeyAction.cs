/*
 * Names the key state actions around free spins and respins. Free spins have general, regular and
 * gift start and stop pairs plus a step before they stop, and respins have a general start and
 * stop pair.
 */
namespace BRITEVEX.Machines.Slots.Components.Infra
{
    public enum SlotStateKeyAction
    {
        StartGeneralFreeSpins,
        StartFreeSpins,
        StartGiftFreeSpins,
        BeforeStopFreeSpins,
        StopGeneralFreeSpins,
        StopFreeSpins,
        StopGiftFreeSpins,
        StartGeneralRespin,
        StopGeneralRespin
    }
}
