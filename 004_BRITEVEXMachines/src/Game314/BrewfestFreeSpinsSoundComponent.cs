/*
 * Exposes the base StartBgSound and EndBgSound inside this assembly through new internal methods
 * that forward to base.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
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
