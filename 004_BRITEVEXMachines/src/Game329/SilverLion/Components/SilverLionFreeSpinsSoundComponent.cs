/*
 * Starts the free-spins background sound whenever the reels accelerate during free spins, hooking
 * the reel engine's event in OnStart and unhooking it in OnStop.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
    internal class SilverLionFreeSpinsSoundComponent : FreeSpinsLowSoundOnWinComponent
    {
        protected override void OnStart()
        {
            GameEnvironment.ReelEngine.SlotsAccelerated += ReelEngineOnSlotsAccelerated;
        }

        protected override void OnStop()
        {
            GameEnvironment.ReelEngine.SlotsAccelerated -= ReelEngineOnSlotsAccelerated;
        }

        private void ReelEngineOnSlotsAccelerated()
        {
            if (GameEnvironment.SlotState.IsFreespins)
                StartBgSound();
        }
    }
}
