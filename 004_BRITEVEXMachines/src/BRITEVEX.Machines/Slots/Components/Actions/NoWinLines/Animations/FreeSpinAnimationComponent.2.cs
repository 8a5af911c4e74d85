using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations
{
    // The art-engine form: a machine's art engine (when it has one, set by the derived component) builds the animations a
    // derived component names (FreeFallFreeSpinAnimationComponent's feature animations before the explosion).
    partial class FreeSpinAnimationComponent
    {
        protected ArtEngineComponent _artEngineComponent;
    }
}
