/*
 * Turns pointer input into content positions reported through the ChangePosition event, with a
 * bounce-back implementation. BounceableScrollBehavior needs SetParams first to fix the allowed
 * range, then Down, Move and Up for each drag. While the finger is down, Move shifts the position
 * with rubber-band resistance past the edges and builds up a per-second speed that the frame pulse
 * halves every frame. Up starts a per-frame deceleration that damps that speed and springs the
 * position back into range until both axes settle. Positions are kept negative internally and
 * negated when reported, and ScrollFinished is attached to whichever animation is started.
 */
using System;
using Evtero.Actions;

namespace Evtero.SceneV2.Widgets
{
    /// <summary>
    /// Абстрактный класс поведения скроллинга.
    /// </summary>
    public abstract class ScrollBehavior
    {
        /// <summary>
        /// Событие, вызывающееся при изменении положения.
        /// </summary>
        public event Action<Vector2D> ChangePosition;

        /// <summary>
        /// Событие, вызывающееся при окончании анимации прокрутки.
        /// </summary>
        public event Action ScrollFinished;

        /// <summary>
        /// Вызов события ChangePosition.
        /// </summary>
        /// <param name="position">Позиция для вызова события.</param>
        protected void OnChangePosition(Vector2D position)
        {
            if (ChangePosition != null)
                ChangePosition(position);
        }

        /// <summary>
        /// Вызов события ScrollFinished.
        /// </summary>
        protected void OnScrollFinished()
        {
            if (ScrollFinished != null)
                ScrollFinished();
        }

        /// <summary>
        /// Метод, вызываемый при нажатии на объект.
        /// </summary>
        /// <param name="position">Позиция нажатия.</param>
        public abstract void Down(Vector2D position);

        /// <summary>
        /// Метод, вызываемый при перемещении объекта.
        /// </summary>
        /// <param name="position">Позиция.</param>
        /// <param name="dx">Дельта X.</param>
        /// <param name="dy">Дельта Y.</param>
        /// <param name="dt">Дельта времени.</param>
        /// <param name="animated">Выполнить анимацию.</param>
        public abstract void Move(Vector2D position, float dx, float dy, float dt, bool animated);

        /// <summary>
        /// Метод, вызываемый при отпускании объекта.
        /// </summary>
        public abstract void Up(Vector2D position, float dx, float dy, float dt);

        /// <summary>
        /// Установка параметров.
        /// </summary>
        /// <param name="scrollSize">Размер области скроллинга.</param>
        /// <param name="contentSize">Размер области контента.</param>
        public abstract void SetParams(Size scrollSize, Size contentSize);
    }

    public class BounceableScrollBehavior : ScrollBehavior
    {
        /// <summary>
        /// Shared threshold, in both position and speed units, below which motion counts as stopped
        /// and a value may snap to an edge.
        /// </summary>
        private const float AccelEps = 0.1f;
        private Size scrollSize;
        private Size contentSize;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="pulse">IFramePulse, используемый для определения промежутка времени между кадрами.</param>
        public BounceableScrollBehavior(IFramePulse pulse)
        {
            activator = new ActionActivator(pulse);

            SpringStiffness = 6.0f;
            Damping = 2.0f;
            Resistance = 200.0f;
            ScrollThreshold = 0.01f;

            // Each frame pulse calls Update with the elapsed value; the second lambda is what
            // detaches the handler from FramePulsate.
            pulse.FramePulsate += WeakEventHandler.Make<IFramePulse, BounceableScrollBehavior, float>(pulse, this, (c, p) => c.Update(p), (s, e) => s.FramePulsate -= e);
            // Animated moves use plain linear interpolation unless ScrollFunction is replaced.
            ScrollFunction = (v1, v2, amount) => Vector2D.LinearInterpolation(v1, v2, amount);
        }

        /// <summary>
        /// Жёсткость "пружины".
        /// </summary>
        public float SpringStiffness { get; set; }

        /// <summary>
        /// "Затухание".
        /// </summary>
        public float Damping { get; set; }

        /// <summary>
        /// Сопротивление.
        /// </summary>
        public float Resistance { get; set; }

        /// <summary>
        /// Порог остановки скроллинга.
        /// </summary>
        public float ScrollThreshold { get; set; }

        /// <summary>
        /// Функция скроллинга.
        /// </summary>
        public Func<Vector2D, Vector2D, float, Vector2D> ScrollFunction { get; set; }

        #region ScrollBehavior members

        /// <summary>
        /// Реализация метода Down.
        /// </summary>
        public override void Down(Vector2D position)
        {
            // A new touch cancels any running fling or animated move and drops leftover speed, so
            // the next fling reflects only this drag.
            StopScrollAnimation();
            m_acceleration = Vector2D.Zero;
            m_touched = true;
        }

        /// <summary>
        /// Реализация метода Move.
        /// </summary>
        public override void Move(Vector2D position, float dx, float dy, float touchDt, bool animated)
        {
            if (animated)
            {
                // The target offset is the current offset moved by the deltas and clamped to
                // 0..MaxOffset, then reached by interpolation rather than set directly.
                float newX = -position.X - dx;
                float newY = -position.Y - dy;
                newX = MathHelper.Clamp(newX, 0, MaxXOffset);
                newY = MathHelper.Clamp(newY, 0, MaxYOffset);

                AbstractIntervalAction action = ScrollAction(ANIM_DURATION, new Vector2D(-position.X, -position.Y), new Vector2D(newX, newY));
                StartScrollAnimation(action);
            }
            else
            {
                // delta holds the lowest allowed position per axis, so the valid range is
                // delta..0.
                Vector2D delta = GetDelta();
                Vector2D resistance = Vector2D.Zero;

                // Axes that cannot scroll keep a resistance of zero, so that component of the drag
                // is discarded.
                if (HorizontalScrolled)
                    resistance.X = CalculateResistance(position.X, dx, delta.X, 0);
                if (VerticalScrolled)
                    resistance.Y = CalculateResistance(position.Y, dy, delta.Y, 0);

                var direction = new Vector2D(dx, dy);
                Vector2D newPosition = position + direction*resistance;

                OnChangePosition(new Vector2D(-newPosition.X, -newPosition.Y));
                currPos = new Vector2D(newPosition.X, newPosition.Y);

                // Converts a per-frame move into a per-second speed using the last frame time
                // recorded by Update, floored at 1 to avoid dividing by zero: frameDt 16 gives
                // 62.5, so dx 4 adds 250.
                float normalizeFactor = 1000.0f/Math.Max(frameDt, 1.0f);
                Vector2D acceleration = direction*resistance*normalizeFactor;

                // Added rather than assigned; Update halves this every frame while touched, so
                // older movement fades and the fling mostly carries the latest motion.
                m_acceleration += acceleration;
            }
        }

        /// <summary>
        /// Реализация метода Up.
        /// </summary>
        public override void Up(Vector2D position, float dx, float dy, float dt)
        {
            m_touched = false;
            // Decelerate continues from the position reached during the drag and the speed
            // accumulated by Move.
            var func = new ConditionalFuncAction(Decelerate);
            StartScrollAnimation(func);
        }

        /// <summary>
        /// Реализация метода SetParams.
        /// </summary>
        public override void SetParams(Size scrollSize, Size contentSize)
        {
            this.scrollSize = scrollSize;
            this.contentSize = contentSize;

            // An axis scrolls only when the content is strictly larger than the viewport; equal
            // sizes give no scrolling and a zero maximum offset.
            HorizontalScrolled = contentSize.Width > scrollSize.Width;
            VerticalScrolled = contentSize.Height > scrollSize.Height;

            MaxXOffset = HorizontalScrolled ? contentSize.Width - scrollSize.Width : 0;
            MaxYOffset = VerticalScrolled ? contentSize.Height - scrollSize.Height : 0;

            // Resetting the stored position on a non-scrolling axis keeps an old offset from
            // surviving a size change.
            if (!HorizontalScrolled)
                currPos.X = 0f;

            if (!VerticalScrolled)
                currPos.Y = 0f;
        }

        #endregion

        #region Calculate

        private Vector2D GetDelta()
        {
            int scrollWidth = contentSize.Width < scrollSize.Width ? scrollSize.Width : contentSize.Width;
            int scrollHeight = contentSize.Height < scrollSize.Height ? scrollSize.Height : contentSize.Height;

            // Returns the negative overflow per axis: viewport 200 and content 800 give -600, and
            // content no larger than the viewport gives 0.
            return new Vector2D((float) scrollSize.Width, (float) scrollSize.Height) - new Vector2D(scrollWidth, scrollHeight);
        }

        // Вычисляет коэффициент, учитывающий сопротивление при попадании за пределы допустимого интервала.
        private float CalculateResistance(float v, float direction, float min, float max)
        {
            float resistanceStep;

            // Only motion further outward is slowed; moving back toward the range, or staying
            // inside it, keeps full speed (factor 1).
            if (v > max && direction > 0)
                resistanceStep = v - max;
            else if (v < min && direction < 0)
                resistanceStep = min - v;
            else
                return 1.0f;

            // The factor falls linearly with overshoot and reaches zero at Resistance: with
            // Resistance 200, overshoot 50 gives (200-50)/200 = 0.75, and overshoot of 200 or more
            // gives 0.
            if (Resistance <= resistanceStep)
                return 0;

            return (Resistance - resistanceStep)/Resistance;
        }

        private bool Calculate(ref float pos, ref float accel, float min, float max, float dt)
        {
            float factor = CalculateResistance(pos, accel, min, max);
            // Damping pulls the speed toward zero: with dt 0.016 s and Damping 2 it keeps 1 -
            // 0.032 = 0.968 of itself, and then the outward resistance factor scales it further.
            accel = CalculateSpring(accel, 0, 0, Damping, dt)*factor;
            pos += accel*dt;
            // dev is how far the spring pulls the position back toward the range this step, and it
            // is zero inside the range: a position 50 past max with stiffness 6 and dt 0.016 gives
            // dev 4.8, leaving 45.2.
            float dev = pos - CalculateSpring(pos, min, max, SpringStiffness, dt);
            pos -= dev;

            // Once speed is negligible, the axis stops by snapping to 0 or to min when close to
            // either edge, or when the spring step is tiny; otherwise it keeps running while the
            // position still springs back.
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

            // true means this axis still needs more frames.
            return true;
        }

        private float Spring(float v, float t, float stiffness, float dt)
        {
            float direction = t - v;
            // One explicit linear step toward t, covering a fraction dt*stiffness of the remaining
            // gap.
            return v + direction*dt*stiffness;
        }

        private float CalculateSpring(float v, float min, float max, float stiffness, float dt)
        {
            if (v > max)
                return Spring(v, max, stiffness, dt);

            if (v < min)
                return Spring(v, min, stiffness, dt);

            return v;
        }

        #endregion

        #region Scrolling

        private static float ANIM_DURATION = 330.0f;

        private bool Decelerate(float et, float dt)
        {
            Vector2D p = currPos;
            Vector2D delta = GetDelta();
            // Frame time is kept at 1 ms or more and handed to Calculate in seconds.
            dt = Math.Max(dt, 1.0f);

            bool resultX = false;
            bool resultY = false;

            if (HorizontalScrolled)
                resultX = Calculate(ref p.X, ref m_acceleration.X, delta.X, 0, dt / 1000.0f);
            if (VerticalScrolled)
                resultY = Calculate(ref p.Y, ref m_acceleration.Y, delta.Y, 0, dt / 1000.0f);

            // ChangePosition fires only when a coordinate actually moved, with the internal
            // negative position flipped back.
            if (currPos.X != p.X || currPos.Y != p.Y)
            {
                currPos = new Vector2D(p.X, p.Y);
                OnChangePosition(currPos * -1.0f);
            }

            // Reports completion only when no scrollable axis is still moving.
            return !(resultX || resultY);
        }

        private AbstractIntervalAction ScrollAction(float duration, Vector2D p1, Vector2D p2)
        {
            var action = new InterpolateAction<Vector2D>().WithParameters(duration, p1, p2, ScrollFunction);
            // Interpolated values are already offsets, because Move passes negated positions as
            // the endpoints, so they go to ChangePosition unchanged.
            action.ValueChange += p => OnChangePosition(p);
            return action;
        }

        private void StartScrollAnimation(AbstractIntervalAction action)
        {
            // The previous action is stopped first, so the activator drives only the new one.
            StopScrollAnimation();

            if (action != null)
            {
                // ScrollFinished is raised from the action's Done, for both deceleration and
                // animated moves.
                action.Done +=() => OnScrollFinished();
                activator.Action = action;
                activator.Start();
            }
        }

        private void StopScrollAnimation()
        {
            // Only a running action is stopped and cleared; a finished one stays assigned.
            if (activator.Action != null && !activator.Action.IsDone)
            {
                activator.Stop();
                activator.Action = null;
            }
        }

        #endregion

        private void Update(float elapsedMilliseconds)
        {
            // Frame time and speed decay are tracked only while a finger is down; after Up,
            // Decelerate uses the dt it is given.
            if (m_touched)
            {
                frameDt = elapsedMilliseconds;
                m_acceleration *= 0.5f;
            }
        }

        private bool HorizontalScrolled { get; set; }

        private bool VerticalScrolled { get; set; }

        private int MaxXOffset { get; set; }

        private int MaxYOffset { get; set; }

        private readonly ActionActivator activator;
        /// <summary>
        /// Speed in position units per second, built up by Move and consumed by Calculate.
        /// </summary>
        private Vector2D m_acceleration;
        private bool m_touched;
        private float frameDt;
        /// <summary>
        /// Current position in the negative internal space (range delta..0), reported outward as
        /// its negation.
        /// </summary>
        private Vector2D currPos;
    }
}
