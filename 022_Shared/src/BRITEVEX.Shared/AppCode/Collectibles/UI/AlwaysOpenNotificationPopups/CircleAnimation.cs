/*
 * Swings a node along an arc of a circle, one angle step per frame pulse, until its x position
 * reaches a target, rotating the node to follow the circle. MoveTo sets the target and the
 * direction and subscribes OneStep; OneStep unsubscribes itself once the target is passed.
 */
using System;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Utils;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups
{
    class CircleAnimation
    {
        private readonly int _xCenter;
        private readonly int _yCenter;
        private readonly int _radius;
        private readonly ControlNode _node;
        private int _xPos;
        private double _speed;
        private int _xTo;
        private double _angle;

        public CircleAnimation(ControlNode node, int xCenter, int yCenter, int radius, double speed)
        {
            _node = node;
            _xCenter = xCenter;
            _yCenter = yCenter;
            _xPos = xCenter;
            _radius = radius;
            _speed = speed;
            _angle = 0;
        }

        public int GetXPos()
        {
            return _xPos;
        }

        /// <summary>
        /// x is xCenter minus radius times sin(angle), so a positive speed moves left. Once x
        /// passes the target it snaps to it, the angle is recomputed and stepping stops. Example:
        /// center 100, radius 50, angle 0 gives x 100; MoveTo(130) makes speed negative, so x grows
        /// until it reaches 130.
        /// </summary>
        void OneStep(float frameTime)
        {
            _angle += _speed;

            double sin = Math.Sin(_angle);
            double cos = Math.Cos(_angle);

            _xPos = (int)(_xCenter - _radius * sin);
            if (_xPos <= _xTo && _speed > 0 || _xPos >= _xTo && _speed < 0)
            {
                _xPos = _xTo;
                _angle = XPosToAngle(_xTo);
                sin = Math.Sin(_angle);
                cos = Math.Cos(_angle);
                _node.Game.FramePulse.FramePulsate -= OneStep;
            }

            // Offsets the node by half its width along the tangent and sets its rotation in
            // degrees from the angle.
            int xPos = (int)(_xCenter - _radius * sin - cos * _node.BoundingRect.Width / 2);
            int yPos = (int)(_yCenter - _radius * cos + sin * _node.BoundingRect.Width / 2);
            _node.TransformModel.Position = new Vector2D(xPos, yPos);
            _node.TransformModel.Angle = (float)(-_angle * 180 / Math.PI);
        }

        /// <summary>
        /// Inverts the x formula. The ratio is clamped to [-1, 1] so Asin stays in range when the
        /// target lies beyond the radius.
        /// </summary>
        private double XPosToAngle(int xPos)
        {
            double sin = ((double)_xCenter - xPos) / _radius;
            sin = sin > 1 ? 1 : sin;
            sin = sin < -1 ? -1 : sin;
            return Math.Asin(sin);
        }

        public void MoveTo(int xTo)
        {
            _xTo = xTo;
            _speed = (_xTo > _xPos) ? -Math.Abs(_speed) : Math.Abs(_speed);
            _node.FramePulse.FramePulsate += OneStep;
        }
    }
}
