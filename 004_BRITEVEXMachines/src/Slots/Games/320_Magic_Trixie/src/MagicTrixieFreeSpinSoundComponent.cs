/*
 * Plays the low icon sound only during free spins or autospins; in any other state the icon sound
 * stays silent.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game320
{
    internal class MagicTrixieFreeSpinSoundComponent : FreeSpinsLowSoundComponent
    {
        protected override void PlayIconSound()
        {
            if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
            {
                LowSound();
            }
        }
    }
}
