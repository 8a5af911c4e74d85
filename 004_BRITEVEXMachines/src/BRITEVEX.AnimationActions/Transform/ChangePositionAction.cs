/*
 * Zero-duration action that places a target node at a source node's position at Begin, with both
 * nodes taken from getters at that time. The source's local position is converted to world space
 * via its parent, then into the target parent's local space. A node with no parent uses its
 * position as is.
 */
using System;
using Evtero.Scene.V3;

namespace BRITEVEX.AnimationActions.Transform
{
    public class ChangePositionAction : AbstractIntervalAction
    {
        private readonly Func<AbstractNode> _target;
        private readonly Func<AbstractNode> _source;

        public ChangePositionAction(Func<AbstractNode> target, Func<AbstractNode> source)
        {
            _target = target;
            _source = source;
            Duration = 0;
        }

        public override void Begin()
        {
            base.Begin();
            var target = _target();
            var source = _source();
            if (target == null || source == null)
                return;

            var position = source.TransformModel.Position;
            var world = source.Parent != null ? source.Parent.CalculateLocalToWorld(position) : position;
            target.TransformModel.Position = target.Parent != null ? target.Parent.CalculateWorldToLocal(world) : world;
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
        }
    }
}
