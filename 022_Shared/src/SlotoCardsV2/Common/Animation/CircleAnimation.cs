/*
 * Moves a node along a circle, one step per frame pulse, until its x passes a target, and signals
 * the end through a task. MoveTo creates that task, so ObserveAnimation is valid only after
 * MoveTo. Each step turns the angle, sets the node's position and tangent rotation, and at the end
 * snaps to the target, unsubscribes, completes the task and drops it.
 */
namespace BRITEVEX.SlotoCardsV2.Common.Animation
{
    using System;
    using System.Threading.Tasks;
    using Evtero;
    using Evtero.Scene.V3;

    public class CircleAnimation
    {
        private readonly int _xCenter;
        private readonly int _yCenter;
        private readonly int _radius;
        private readonly AbstractNode _node;

        private int _xPos;
        private double _speed;
        private int _xTo;
        private double _angle;
        private TaskCompletionSource<Unit> _animationCompletionSource;
        
        public CircleAnimation(AbstractNode node, int xPosInitial, double angleInitial, int xCenter,
            int yCenter, int radius, double speed)
        {
            _node = node;
            _xCenter = xCenter;
            _yCenter = yCenter;
            _xPos = xPosInitial;
            _radius = radius;
            _speed = speed;
            _angle = angleInitial;
        }

        public void MoveTo(int xTo)
        {
            _animationCompletionSource = new TaskCompletionSource<Unit>();
            _xTo = xTo;
            // Because x = xCenter - radius·sin(angle), a target to the right needs a falling
            // angle, so the speed turns negative.
            _speed = _xTo > _xPos ? -Math.Abs(_speed) : Math.Abs(_speed);
            _node.Game.FramePulse.FramePulsate += OneStep;
        }

        public int GetXPos()
        {
            return _xPos;
        }

        public Task<Unit> ObserveAnimation()
        {
            return _animationCompletionSource.Task;
        }

        private void OneStep(float frameTime)
        {
            _angle = _angle + _speed;
            double sin = Math.Sin(_angle);
            double cos = Math.Cos(_angle);
            _xPos = (int)( _xCenter - _radius * sin);
            if (IsAnimationEnd())
            {
                _xPos = _xTo;
                _angle = XPosToAngle(_xTo);
                sin = Math.Sin(_angle);
                cos = Math.Cos(_angle);
                _node.Game.FramePulse.FramePulsate -= OneStep;
            }
            // Circle point (xCenter - r·sin, yCenter - r·cos), moved back half the node width
            // along its rotated top edge; angle 0, xCenter 400, radius 300 and width 100 give
            // (350, yCenter - 300).
            var positionXTo = (int)(_xCenter - _radius*sin - cos*_node.BoundingRect.Width/2);
            var positionYTo = (int)(_yCenter - _radius*cos + sin*_node.BoundingRect.Width/2);
            _node.TransformModel.Position = new Vector2D(positionXTo, positionYTo);
            _node.TransformModel.Angle = (float)(-_angle * 180 / Math.PI);
            if (IsAnimationEnd())
            {
                _animationCompletionSource?.TrySetResult(Unit.Nothing);
                _animationCompletionSource = null;
            }
        }

        private double XPosToAngle(int xPos)
        {
            // Inverts the x formula; the clamp keeps Asin defined for targets beyond the radius.
            // xCenter 400, radius 200, target 300 give sine 0.5, angle π/6.
            var sin = (double) (_xCenter - xPos)/_radius;
            sin = sin > 1 ? 1 : sin;
            sin = sin < -1 ? -1 : sin;
            return Math.Asin(sin);
        }

        private bool IsAnimationEnd()
        {
            // Positive speed lowers x, so the end is reaching xTo from the right, and the reverse
            // for negative speed. A target equal to the start x ends on the first step.
            return _xPos <= _xTo && _speed > 0 || _xPos >= _xTo && _speed < 0;
        }
    }
}
