/*
 * Adds an ArtEngineComponent field to RegularSpinAnimationComponent. The parameterless constructor
 * leaves the field null, and the other constructor stores the given component.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations
{
    internal partial class RegularSpinAnimationComponent
    {
        protected ArtEngineComponent _artEngineComponent;

        public RegularSpinAnimationComponent()
        {
        }

        public RegularSpinAnimationComponent(ArtEngineComponent artEngineComponent)
        {
            _artEngineComponent = artEngineComponent;
        }
    }
}
