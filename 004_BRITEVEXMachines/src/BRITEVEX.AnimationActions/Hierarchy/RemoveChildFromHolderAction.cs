using Evtero.Actions;
using Evtero.Scene.V3;

namespace BRITEVEX.AnimationActions.Hierarchy
{
    /// <summary>Takes the node out of its holder when it begins; done at once. With onlyIfPresent a node without a holder is left alone.</summary>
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
            if (_onlyIfPresent && _child.Parent == null)
                return;
            _child.Parent.RemoveChild(_child);
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
        }
    }
}
