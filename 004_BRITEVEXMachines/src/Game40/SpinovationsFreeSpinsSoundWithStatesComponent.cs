/*
 * Restarts the background sound on each reel-acceleration callback whose argument is zero or less,
 * but only while free spins or autospins are running.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Games.Game40
{
    internal class SpinovationsFreeSpinsSoundWithStatesComponent : FreeSpinsInfiniteSoundComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            GameEnvironment.ReelEngine.ReelAccelerated += RestoreBgSound;
        }

        private void RestoreBgSound(int obj)
        {
            // Returns when neither mode is active or when the argument is positive.
            if (!GameEnvironment.SlotState.IsFreespins && !GameEnvironment.SlotState.IsAutospins || obj > 0)
            {
                return;
            }

            StartBgSound();
        }

    }
}
