/*
 * Animates one ball bouncing inside a circle, moving it on every frame pulse. The velocity has a
 * constant horizontal part, and a vertical part that grows by G for each millisecond since the
 * current flight began. Each step is scaled by the frame time, mapped into the circle's coordinate
 * space, pinned to the circle's side wall and clamped to a floor. Reaching the floor starts a new
 * flight with random speed. Start attaches to the frame pulse. Stop only clears a flag, so the
 * ball finishes its flight and detaches at the next floor hit. Dispose detaches at once. Both
 * raise OnStop.
 */
using System;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.Arena.Arena.LottoBonus.Animation
{
    public class AnimatingBall : IDisposable
    {
        private readonly ControlNode _scene;
        private readonly AnimatorConfiguration _configuration;
        private readonly float _sphereX;
        private readonly float _sphereY;
        private readonly Random _random;
        private readonly float _sphereRR;
        private readonly float _downY;

        private Vector2D _startSpeed;
        private TimeSpan _startTime;
        private bool _isAnimating;
        /// <summary>
        /// The empty default handler lets OnStop(this) be called with no subscribers.
        /// </summary>
        public event Action<AnimatingBall> OnStop = a => { };

        public AnimatingBall(ControlNode scene, AnimatorConfiguration configuration, float sphereX, float sphereY, float sphereR, float ballR, Random random)
        {
            _scene = scene;
            _configuration = configuration;
            // Shifts the circle centre and radius by the ball radius times the coefficients. For
            // example, with sphereY 100, sphereR 50, ballR 10, CoefficientForY 0.8 and
            // CoefficientForR -0.6: _sphereY is 108, rr is 44, _sphereRR is 1936, and _downY is
            // 108 + 44 - 7 = 145.
            _sphereX = sphereX + _configuration.CoefficientForX * ballR;
            _sphereY = sphereY + _configuration.CoefficientForY * ballR;
            var rr = sphereR + _configuration.CoefficientForR * ballR;
            _sphereRR = rr * rr;
            _downY = _sphereY + rr + _configuration.CoefficientForDownY * ballR;
            _random = random;
        }

        public void Start()
        {
            _isAnimating = true;
            Reset(true);
            // Reset runs before the handler is attached, so the first frame already uses the
            // launch speed.
            _scene.FramePulse.FramePulsate += OnFramePulsate;
        }

        public void Stop()
        {
            // The handler stays attached; OnFramePulsate detaches it when the ball next reaches
            // the floor.
            _isAnimating = false;
        }

        public void Dispose()
        {
            StopAnimation();
        }

        private void StopAnimation()
        {
            OnStop(this);
            _scene.FramePulse.FramePulsate -= OnFramePulsate;
        }

        private void Reset(bool isStart = false)
        {
            // The launch has no horizontal speed and a vertical speed between 0 and StartSpeedY.
            // Later flights pick X between MinSpeedX and MaxSpeedX and Y between MinSpeedY and
            // MaxSpeedY.
            _startSpeed = isStart
                ? new Vector2D(0, (float)_random.NextDouble() * _configuration.StartSpeedY)
                : new Vector2D((float)_random.NextDouble() * (_configuration.MaxSpeedX - _configuration.MinSpeedX) + _configuration.MinSpeedX,
                    (float)_random.NextDouble() * (_configuration.MaxSpeedY - _configuration.MinSpeedY) + _configuration.MinSpeedY);
        }

        private void OnFramePulsate(float frameTime)
        {
            // TimeSpan.Zero marks a flight whose clock has not started; the first frame anchors
            // it.
            if (_startTime == TimeSpan.Zero)
            {
                _startTime = _scene.Game.TotalTime;
            }
            var dt = (float)(_scene.Game.TotalTime - _startTime).TotalMilliseconds;
            var xDistance = _startSpeed.X;
            var yDistance = _startSpeed.Y + _configuration.G * dt;
            var krivoXDistance = xDistance * frameTime;
            var krivoYDistance = yDistance * frameTime;
            var startCoordinates = _scene.TransformModel.Position;
            var endCoordinates = new Vector2D(startCoordinates.X + krivoXDistance, startCoordinates.Y + krivoYDistance);

            // Brings the proposed position into the space of the circle values, so it can be
            // compared with _sphereX and _sphereY.
            var targetCoordinates = _scene.Parent.TransformModel.TransformVector(ref endCoordinates);

            var y = _sphereY - targetCoordinates.Y;
            // dx is the circle's half-width at this height. Math.Abs keeps the square root defined
            // when the ball lies above or below the circle.
            var dx = (float)Math.Sqrt(Math.Abs(_sphereRR - y * y));

            // With no horizontal movement, as on the launch flight, the wall test is skipped and
            // the ball drops straight.
            if (Math.Abs(krivoXDistance) > 0)
            {
                var isMove = false;
                float x;
                if (targetCoordinates.X > _sphereX)
                {
                    x = _sphereX + dx;
                    if (targetCoordinates.X > x)
                    {
                        isMove = true;
                    }
                }
                else
                {
                    x = _sphereX - dx;
                    if (targetCoordinates.X < x)
                    {
                        isMove = true;
                    }
                }
                // A ball outside the wall is pinned to it. In the lower half (Y greater than the
                // centre), only the SlowSpeedY share of the vertical step is kept; a SlowSpeedY of
                // 0.5 keeps half.
                if (isMove)
                {
                    targetCoordinates.X = x;
                    if (targetCoordinates.Y > _sphereY)
                    {
                        targetCoordinates.Y = targetCoordinates.Y - krivoYDistance * (1 - _configuration.SlowSpeedY);
                    }
                }
            }
            // The floor is a hard limit, which also makes the floor test below exact once the ball
            // is clamped.
            targetCoordinates.Y = Math.Min(targetCoordinates.Y, _downY);
            _scene.TransformModel.Position = _scene.Parent.TransformModel.InvertTransformVector(ref targetCoordinates);

            // Landing starts a new random flight with a fresh clock. A ball that has been stopped
            // detaches here and raises OnStop.
            if (Math.Abs(targetCoordinates.Y - _downY) < 0.00001f)
            {
                Reset();
                _startTime = _scene.Game.TotalTime;
                if (!_isAnimating)
                {
                    StopAnimation();
                }
            }
        }
    }
}
