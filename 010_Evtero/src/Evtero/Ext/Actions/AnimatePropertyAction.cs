/*
 * Drives a value from StartValue toward EndValue over the action's Duration, and subclasses supply
 * the interpolation, the write and the equality test. Begin clears the cached last value. Each
 * Update writes the interpolated value, and End writes EndValue. Apply skips SetValue whenever
 * Compare reports the new value equals the last one written.
 */
using System;

namespace Evtero.Ext.Actions
{
    public abstract class AnimatePropertyAction<T> : AbstractIntervalAction
    {
        public T StartValue;
        public T EndValue;

        private T _lastValue;
        private bool _hasLastValue;

        public override void Begin()
        {
            _hasLastValue = false;
            base.Begin();
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
            // With a Duration of 0 or less the value jumps straight to EndValue. Otherwise elapsed
            // time is clamped to Duration, so an elapsed time of 2.5 with a Duration of 2
            // interpolates at 2.
            var time = Duration > 0 ? Math.Min(elapsedtime, Duration) : Duration;
            var value = Duration > 0 ? GetNewValue(time) : EndValue;
            Apply(value);
        }

        public override void End()
        {
            Apply(EndValue);
            base.End();
        }

        private void Apply(T value)
        {
            // Because _hasLastValue is cleared in Begin, the first value of every run is always
            // written, even if it matches the previous run's last value.
            if (_hasLastValue && Compare(_lastValue, value) == 0)
                return;
            _lastValue = value;
            _hasLastValue = true;
            SetValue(value);
        }

        protected abstract T GetNewValue(float elapsedtime);

        protected abstract void SetValue(T value);

        protected abstract int Compare(T v1, T v2);
    }
}
