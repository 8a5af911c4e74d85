/*
 * Zero-duration action that attaches a node to a holder when it begins. With onlyIfAbsent, it
 * skips the call when the node's parent is already that holder.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.AnimationActions.Hierarchy
{
    public class AddChildToHolderAction : AbstractIntervalAction
    {
        private readonly ContainerNode _holder;
        private readonly AbstractNode _child;
        private readonly bool _onlyIfAbsent;

        public AddChildToHolderAction(ContainerNode holder, AbstractNode child, bool onlyIfAbsent = false)
        {
            _holder = holder;
            _child = child;
            _onlyIfAbsent = onlyIfAbsent;
            Duration = 0;
        }

        public override void Begin()
        {
            base.Begin();
            // The check looks only at the direct parent, so a child nested deeper under the holder
            // is still added.
            if (_onlyIfAbsent && _child.Parent == _holder)
                return;
            _holder.AddChild(_child);
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
        }
    }
}
