/*
 * Touch scrolling with rubber-band edges and an inertial fling. On each axis the position ranges
 * from GetDelta (viewport minus content size, zero or negative) up to 0, and an axis scrolls only
 * when its content exceeds the viewport. While dragging, Move damps motion past an edge and adds
 * to a velocity value scaled by the last frame time; the frame pulse halves that value each frame
 * while touched, so recent movement dominates. On release, Decelerate runs on every tick: it damps
 * the velocity, moves the position and springs it back inside the bounds until both axes settle,
 * and then OnScrollFinished fires. Positions are reported to OnChangePosition negated.
 */
using System;
using Evtero.Actions;

namespace Evtero.Scene.V3.Widgets
{
    public class BounceableScrollBehavior : Evtero.MVC.ScrollBehavior
    {
        /// <summary>
        /// Threshold below which velocity, offset or spring correction counts as settled.
        /// </summary>
        private const float AccelEps = 0.1f;

        private readonly ActionActivator _activator;
        private Size _scrollSize;
        private Size _contentSize;
        private Vector2D _acceleration;
        private bool _touched;
        private float _frameDt;
        private Vector2D _currentPosition;

        public BounceableScrollBehavior(IFramePulse pulse)
        {
            _activator = new ActionActivator(pulse);

            SpringStiffness = 6.0f;
            Damping = 2.0f;
            Resistance = 200.0f;

            pulse.FramePulsate += WeakEventHandler.Make<IFramePulse, BounceableScrollBehavior, float>(pulse, this, (c, p) => c.Update(p), (s, e) => s.FramePulsate -= e);
        }

        public float SpringStiffness { get; set; }

        public float Damping { get; set; }

        public float Resistance { get; set; }

        private bool HorizontalScrolled { get; set; }

        private bool VerticalScrolled { get; set; }

        public override void SetParams(in Size scrollSize, in Size contentSize)
        {
            _scrollSize = scrollSize;
            _contentSize = contentSize;

            HorizontalScrolled = contentSize.Width > scrollSize.Width;
            VerticalScrolled = contentSize.Height > scrollSize.Height;

            // An axis that no longer scrolls is reset to position 0.
            if (!HorizontalScrolled)
                _currentPosition.X = 0f;

            if (!VerticalScrolled)
                _currentPosition.Y = 0f;
        }

        public override void Down(Vector2D position)
        {
            // A new touch stops any running fling and clears the velocity.
            StopScrollAnimation();
            _acceleration = Vector2D.Zero;
            _touched = true;
        }

        public override void Move(Vector2D position, float dx, float dy, float dt)
        {
            Vector2D delta = GetDelta();
            Vector2D resistance = Vector2D.Zero;

            if (HorizontalScrolled)
                resistance.X = CalculateResistance(position.X, dx, delta.X, 0);
            if (VerticalScrolled)
                resistance.Y = CalculateResistance(position.Y, dy, delta.Y, 0);

            var direction = new Vector2D(dx, dy);
            // Inside the bounds the resistance is 1, so the full dx and dy are passed on; past an
            // edge the step shrinks.
            Vector2D newPosition = position + direction * resistance;

            OnChangePosition(new Vector2D(-newPosition.X, -newPosition.Y));
            _currentPosition = new Vector2D(newPosition.X, newPosition.Y);

            // Example: a 16 ms frame gives 1000 / 16 = 62.5, so a 2-pixel move adds 125; frame
            // times under 1 ms count as 1 ms.
            float normalizeFactor = 1000.0f / Math.Max(_frameDt, 1.0f);
            _acceleration += direction * resistance * normalizeFactor;
        }

        public override void Up(Vector2D position, float dx, float dy, float dt)
        {
            _touched = false;
            // The final position arguments are not used; the fling starts from the accumulated
            // _acceleration.
            StartScrollAnimation(new ConditionalFuncAction(Decelerate));
        }

        public override void Cancel()
        {
            StopScrollAnimation();
            _acceleration = Vector2D.Zero;
            _touched = false;
        }

        private Vector2D GetDelta()
        {
            // Example: viewport 300x400 and content 300x1000 give (0, -600); content smaller than
            // the viewport gives 0 on that axis.
            int scrollWidth = _contentSize.Width < _scrollSize.Width ? _scrollSize.Width : _contentSize.Width;
            int scrollHeight = _contentSize.Height < _scrollSize.Height ? _scrollSize.Height : _contentSize.Height;

            return new Vector2D(_scrollSize.Width, _scrollSize.Height) - new Vector2D(scrollWidth, scrollHeight);
        }

        /// <summary>
        /// Example with Resistance 200: v = -650, min -600 and a negative direction give a step of
        /// 50, so the result is (200 - 50) / 200 = 0.75. An overshoot of 200 or more gives 0, and
        /// moving back toward the bounds gives 1.
        /// </summary>
        private float CalculateResistance(float v, float direction, float min, float max)
        {
            float resistanceStep;

            if (v > max && direction > 0)
                resistanceStep = v - max;
            else if (v < min && direction < 0)
                resistanceStep = min - v;
            else
                return 1.0f;

            if (Resistance <= resistanceStep)
                return 0;

            return (Resistance - resistanceStep) / Resistance;
        }

        private bool Calculate(ref float pos, ref float accel, float min, float max, float dt)
        {
            float factor = CalculateResistance(pos, accel, min, max);
            // The velocity is pulled toward 0 and then scaled by the edge resistance. Example:
            // velocity 500, dt 0.016 and Damping 2 give 500 - 500 * 0.032 = 484.
            accel = CalculateSpring(accel, 0, 0, Damping, dt) * factor;
            pos += accel * dt;
            // Because dev is pos minus its sprung value, subtracting dev sets pos to the sprung
            // value. Example: pos 50 past max 0 with stiffness 6 and dt 0.016 moves to 45.2.
            float dev = pos - CalculateSpring(pos, min, max, SpringStiffness, dt);
            pos -= dev;

            // Motion stops only once the velocity is tiny and one of three holds: the position
            // snaps to 0, it snaps to min, or the spring correction has become negligible.
            if (Math.Abs(accel) < AccelEps)
            {
                if (Math.Abs(pos) < AccelEps)
                {
                    pos = 0f;
                    accel = 0f;
                    return false;
                }

                if (Math.Abs(min - pos) < AccelEps)
                {
                    pos = min;
                    accel = 0f;
                    return false;
                }

                if (Math.Abs(dev) < AccelEps)
                    return false;
            }

            return true;
        }

        private static float Spring(float v, float t, float stiffness, float dt)
        {
            return v + (t - v) * dt * stiffness;
        }

        private static float CalculateSpring(float v, float min, float max, float stiffness, float dt)
        {
            if (v > max)
                return Spring(v, max, stiffness, dt);

            if (v < min)
                return Spring(v, min, stiffness, dt);

            return v;
        }

        private bool Decelerate(float et, float dt)
        {
            Vector2D p = _currentPosition;
            Vector2D delta = GetDelta();
            // Frame time is clamped to at least 1 ms and later passed in seconds.
            dt = Math.Max(dt, 1.0f);

            bool resultX = false;
            bool resultY = false;

            if (HorizontalScrolled)
                resultX = Calculate(ref p.X, ref _acceleration.X, delta.X, 0, dt / 1000.0f);
            if (VerticalScrolled)
                resultY = Calculate(ref p.Y, ref _acceleration.Y, delta.Y, 0, dt / 1000.0f);

            if (_currentPosition.X != p.X || _currentPosition.Y != p.Y)
            {
                _currentPosition = new Vector2D(p.X, p.Y);
                OnChangePosition(_currentPosition * -1.0f);
            }

            // True once neither axis reports continued motion.
            return !(resultX || resultY);
        }

        private void StartScrollAnimation(AbstractIntervalAction action)
        {
            StopScrollAnimation();

            action.Done += () => OnScrollFinished();
            _activator.Action = action;
            _activator.Start();
        }

        private void StopScrollAnimation()
        {
            // Only an unfinished action is stopped and cleared; a finished one stays assigned
            // until it is replaced.
            if (_activator.Action != null && !_activator.Action.IsDone)
            {
                _activator.Stop();
                _activator.Action = null;
            }
        }

        private void Update(float elapsedMilliseconds)
        {
            if (_touched)
            {
                _frameDt = elapsedMilliseconds;
                // While touched, the velocity halves each frame; after three frames without
                // movement only an eighth remains.
                _acceleration *= 0.5f;
            }
        }
    }
}
