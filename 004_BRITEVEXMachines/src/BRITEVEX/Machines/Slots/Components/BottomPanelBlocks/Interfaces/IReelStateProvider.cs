/*
 * Reel state events. Only SpinResponse carries a payload, the spin response. The others signal
 * starts and stops of spins, free spins, respins, idle and autospins, plus an immediate stop.
 */
using System;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces
{
    public interface IReelStateProvider
    {
        event Action<SpinResponseEx> SpinResponse;
        event Action StartFreeSpins;
        event Action EndFreeSpins;
        event Action StartSpins;
        event Action EndSpins;
        event Action StartIdle;
        event Action StopIdle;
        event Action StartAutospins;
        event Action StopAutospins;
        event Action ImmediatelyStop;
        event Action StartReSpins;
    }
}
