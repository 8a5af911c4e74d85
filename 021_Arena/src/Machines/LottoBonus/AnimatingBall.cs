/*
 * Moves a scene object along a rotated figure-eight curve, one step per frame pulse, centered
 * where Start places it. Each frame rotates the next LemniskataBernulli point by the current angle
 * and adds the center, and near the curve's tips the loop time and angle are drawn again. Stop
 * only clears a flag: the ball keeps moving until it nears the crossing point, then unsubscribes
 * from the frame pulse and raises OnStop.
 */
using System;
using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Arena.Arena.LottoBonus
{
    public class AnimatingBall
    {
        private const double DefaultCenterX = 0;
        private const double DefaultCenterY = 0;
        private const double EpsA = 10;
        private const double Eps = 0.01;

        private const int MaxTime = 130;
        private const int MinTime = 80;
        private const double MaxRotateAngle = 0.1047197551196597737781405909234;

        private readonly SceneObject _sceneObject;
        private readonly int _c;

        private readonly Random _random;

        private bool _isAnimating;

        private double _angle;
        private LemniskataBernulli _lemniscata;
        private float _centerX;
        private float _centerY;
        private double _rotatedSin;
        private double _rotatedCos;

        /// <summary>
        /// Starts as a no-op so StopAnimation can invoke it with no subscriber attached.
        /// </summary>
        public Action OnStop = () => { };

        public AnimatingBall(SceneObject sceneObject, int c, double startAngle, Random random)
        {
            _sceneObject = sceneObject;
            _c = c;
            SetAngle(startAngle);
            _random = random;
        }

        public void Start(float centerX, float centerY)
        {
            _centerX = centerX;
            _centerY = centerY;
            // The curve starts at its crossing point, so the ball begins exactly at the given
            // center.
            _lemniscata = new LemniskataBernulli(_c, GetRandomTime(_random.Next(DateTime.Now.Millisecond)));
            _isAnimating = true;

            _sceneObject.FramePulse.FramePulsate += OnFramePulsate;
        }

        public void Stop()
        {
            _isAnimating = false;
        }

        private void StopAnimation()
        {
            _sceneObject.FramePulse.FramePulsate -= OnFramePulsate;
            OnStop();
        }

        private void OnFramePulsate(float elapsedMs) => OnFramePulsate(new GameTime(TimeSpan.FromMilliseconds(elapsedMs), TimeSpan.Zero));

        private void OnFramePulsate(GameTime obj)
        {
            var point = _lemniscata.GetNextPoint();
            var x = point.Item1*_rotatedCos - point.Item2*_rotatedSin;
            var y = point.Item1*_rotatedSin + point.Item2*_rotatedCos;
            _sceneObject.Model.Position = new Vector2D(Convert.ToSingle(x + _centerX), Convert.ToSingle(y + _centerY));
            var t = _lemniscata.Current/Math.PI;
            // True when the parameter divided by π is at an integer or within Eps below one, where
            // the curve is at a tip. The angle then shifts by up to MaxRotateAngle either way.
            if (Math.Abs(Math.Ceiling(t) - t) < Eps)
            {
                _lemniscata.SetTime(GetRandomTime((int)obj.ElapsedTime.Ticks));
                SetAngle(_angle + (_random.NextDouble()*2 - 1)*MaxRotateAngle);
            }

            if (_isAnimating)
                return;

            // Rotation keeps the distance from the origin, so this checks how close the ball is to
            // the curve's crossing point.
            if (Math.Abs(x - DefaultCenterX) > EpsA || Math.Abs(y - DefaultCenterY) > EpsA)
                return;

            StopAnimation();
        }

        private int GetRandomTime(int p)
        {
            // Yields MinTime to MaxTime - 1 frames per loop. For example, Next returns 137, 137 %
            // 50 = 37, and the time is 117.
            return _random.Next(Math.Abs(p)) % (MaxTime - MinTime) + MinTime;
        }

        private void SetAngle(double angle)
        {
            _angle = angle;
            _rotatedSin = Math.Sin(angle);
            _rotatedCos = Math.Cos(angle);
        }
    }
}
