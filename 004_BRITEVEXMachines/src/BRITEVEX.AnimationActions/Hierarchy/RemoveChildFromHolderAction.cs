/*
 * Zero-duration action that detaches a node from its current parent when the action begins. The
 * parent comes from the node itself and is not passed in.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.AnimationActions.Hierarchy
{
    public class RemoveChildFromHolderAction : AbstractIntervalAction
    {
        private readonly AbstractNode _child;
        private readonly bool _onlyIfPresent;

        public RemoveChildFromHolderAction(AbstractNode child, bool onlyIfPresent = false)
        {
            _child = child;
            _onlyIfPresent = onlyIfPresent;
            Duration = 0;
        }

        public override void Begin()
        {
            base.Begin();
            // With onlyIfPresent, a parentless node is skipped; without it, the child must have a
            // parent when Begin runs.
            if (_onlyIfPresent && _child.Parent == null)
                return;
            _child.Parent.RemoveChild(_child);
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
        }
    }
}
