/*
 * Adds a protected ArtEngineComponent field, not set here, to FreeSpinAnimationComponent.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations
{
    partial class FreeSpinAnimationComponent
    {
        protected ArtEngineComponent _artEngineComponent;
    }
}
