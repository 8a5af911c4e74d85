using Evtero;
using Evtero.Actions;
using Evtero.Scene.V3;

namespace BRITEVEX.AnimationActions.Transform
{
    /// <summary>
    /// Moves a V3 node in a straight line, over its duration (ms), from where it stands when the action begins to a
    /// point given in world space (brought into the node's parent space).
    /// </summary>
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
            StartValue = _node.TransformModel.Position;
            EndValue = _node.Parent != null ? _node.Parent.CalculateWorldToLocal(_worldDestination) : _worldDestination;
            base.Begin();
        }
    }
}
