/*
 * Interpolates a Vector2D between a start and end value over a duration, advanced by time steps.
 * It is set up fluently with WithParameters and WithTimeFunction, then Step is called each frame
 * and Value is read. The time function reshapes the normalized progress before the interpolation
 * function blends start and end, and IsDone reports when elapsed time reaches the duration.
 */
namespace ReelsEngine.Components
{
    using System;

    using Evtero;

    public class VelocityInterpolation : IEquatable<VelocityInterpolation>
    {
        #region Methods

        public VelocityInterpolation()
        {
            this.curValue = Vector2D.Zero;
        }

        public VelocityInterpolation WithParameters (float duration, Vector2D start, Vector2D end, Func<Vector2D, Vector2D, float, Vector2D> intFunc)
        {
            this.duration = duration;
            this.startValue = start;
            this.endValue = end;
            this.interpolationFunction = intFunc;
            return this;
        }



        public VelocityInterpolation WithTimeFunction (Func<float, float, float, float> func)
        {
            this.timeFunction = func;
            return this;
        }

        /// <summary>
        /// Update runs with the new total before elapsedTime is stored. For example, with duration
        /// 2, two Step(0.5) calls give a total of 1 and a progress of 0.5.
        /// </summary>
        public void Step (float time)
        {
            var newTime = this.elapsedTime+time;
            this.Update (newTime);
            this.elapsedTime = newTime;
        }

        protected void Update (float elapsedTime)
        {
            if (this.interpolationFunction != null)
            {
                // Progress defaults to 1 when duration is zero or negative, so such an
                // interpolation jumps straight to the end value. Otherwise progress is elapsed
                // over duration, clamped at 1.
                float time = 1f;
                if (this.duration > 0)
                {
                    time = Math.Min (1.0f, elapsedTime / this.duration);
                }
                // The time function is invoked without a null check, so WithTimeFunction must be
                // called before stepping once an interpolation function is set.
                this.curValue = this.interpolationFunction.Invoke (this.startValue, this.endValue, this.timeFunction.Invoke (time, 0, 1));
            }
        }

        public bool Equals (VelocityInterpolation obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Current value and elapsed time are left out, so two instances at different progress
            // with the same setup compare equal.
            return (this.duration == obj.duration && 
                this.startValue.Equals (obj.startValue) && 
                this.endValue.Equals (obj.endValue) && 
                this.interpolationFunction.GetType () == obj.interpolationFunction.GetType () &&
                this.timeFunction.GetType () == obj.timeFunction.GetType ());
        }

        public override bool Equals (object obj)
        {
            return this.Equals (obj as VelocityInterpolation);
        }

        public override int GetHashCode ()
        {
            var bHash = (int)(this.startValue.X * 1000000f) << 26;
            bHash |= (int)(this.startValue.Y * 1000000f) << 20;
            bHash |= (int)(this.endValue.X * 1000000f) << 14;
            bHash |= (int)(this.endValue.Y * 1000000f) << 8;
            bHash |= (int)(this.duration * 100000000f);
            bHash ^= this.interpolationFunction.GetType().GetHashCode();
            bHash ^= this.timeFunction.GetType().GetHashCode();
            return bHash;
        }

        #endregion

        #region Fields

        Func<float, float, float, float> timeFunction;
        Func<Vector2D, Vector2D, float, Vector2D> interpolationFunction;
        Vector2D startValue;
        Vector2D endValue;
        Vector2D curValue;
        float duration;
        float elapsedTime;

        #endregion

        #region Properties

        public Vector2D Value { get { return this.curValue; } }

        /// <summary>
        /// A negative duration never reports done, and a zero duration is done from construction
        /// because elapsed time starts at zero.
        /// </summary>
        public bool IsDone { get { return this.duration >= 0 && this.elapsedTime >= this.duration; } }

        #endregion
    }
}
