/*
 * Restarts the background sound when the reels accelerate during free spins or autospins;
 * OnInitialize does the base setup and then subscribes to the reel engine's ReelAccelerated event.
 */
using Evtero.Logging;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.States;

namespace BRITEVEX.Machines.Slots.Games.Game35
{
    internal class SpookySchoolFreeSpinsSoundWithStatesComponent : FreeSpinsInfiniteSoundComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            GameEnvironment.ReelEngine.ReelAccelerated += RestoreBgSound;
        }

        private void RestoreBgSound(int count)
        {
            var fsInRange = GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins;

            // A count above zero, or a spin outside free spins and autospins, leaves the sound
            // alone; for example, count 0 during autospins restarts it.
            if (!fsInRange || count > 0)
                return;

            StartBgSound();
        }
    }
}
