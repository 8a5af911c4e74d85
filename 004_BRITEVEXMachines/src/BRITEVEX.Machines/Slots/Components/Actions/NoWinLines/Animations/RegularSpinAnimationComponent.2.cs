using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations
{
    // The art-engine form: a machine's art engine (when it has one) builds the animations a derived component names
    // (FreeFallRegularSpinAnimationComponent's feature animations before the lines and the explosion).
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
