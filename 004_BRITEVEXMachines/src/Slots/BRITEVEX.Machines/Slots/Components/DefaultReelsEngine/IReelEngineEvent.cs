/*
 * Reel engine events: per-reel events pass EngineInfo and an int, while whole-slot acceleration
 * and stop events pass only EngineInfo.
 */
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using System;

namespace BRITEVEX.Machines.Slots.Components.DefaultReelsEngine
{
    public interface IReelEngineEvent
    {
        event Action<EngineInfo, int> ReelAccelerated;

        event Action<EngineInfo, int> ReelDirectionChanged;

        event Action<EngineInfo, int> ReelStopped;

        event Action<EngineInfo> SlotsAccelerated;

        event Action<EngineInfo> SlotsStopped;
    }
}
