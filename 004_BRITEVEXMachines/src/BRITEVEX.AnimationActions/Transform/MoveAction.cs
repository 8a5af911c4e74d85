/*
 * Moves a node in a straight line to a world-space point over a duration by interpolating its
 * local position.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene.V3;

namespace BRITEVEX.AnimationActions.Transform
{
    public class MoveAction : InterpolateAction<Vector2D>
    {
        private readonly AbstractNode _node;
        private readonly Vector2D _worldDestination;

        public MoveAction(AbstractNode node, Vector2D worldDestination, float duration)
        {
            _node = node;
            _worldDestination = worldDestination;
            WithDuration(duration);
            InterpolateFunction = Vector2D.LinearInterpolation;
            ValueChange += position => { _node.TransformModel.Position = position; };
        }

        public override void Begin()
        {
            // Start and end are read at Begin, not at construction. The move therefore starts from
            // wherever the node is then, and uses its parent at that time to convert the world
            // destination to local space.
            StartValue = _node.TransformModel.Position;
            EndValue = _node.Parent != null ? _node.Parent.CalculateWorldToLocal(_worldDestination) : _worldDestination;
            base.Begin();
        }
    }
}
