using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;

namespace BRITEVEX.Machines.Slots.Components.Actions.SceneExtentionActions
{
    // The constructor the first commit's copy lacks (its _state is never set): callers pass the items, the builder that
    // joins their waits (SimpleAnimWithRenderTargetAction: in parallel) and the state each item is waited into,
    // as ChangeAllItemToStateAction takes them.
    public partial class WaitAllItemToStateAction
    {
        public WaitAllItemToStateAction(AbstractNode[] items, IActionBuilder actionBuilder, string state) : base(items, actionBuilder)
        {
            _state = state;
        }
    }
}
