using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    // Free-spin music of Brewfest: the looped "reels_free_spin" sound, driven by its states ("sound", "low_sound",
    // "stop_sound"). Besides the free-spin start and end, BrewfestFreespinProgressAnimationComponent lowers it while the
    // beer progress flies and stops or restarts it around the last step, and BrewfestStartFreespinPopupComponent keeps
    // its Sound ticking while the popup of additional free spins shows.
    internal class BrewfestFreeSpinsSoundComponent : FreeSpinsSoundWithStatesComponent
    {
        internal new void StartBgSound()
        {
            base.StartBgSound();
        }

        internal new void EndBgSound()
        {
            base.EndBgSound();
        }
    }
}
