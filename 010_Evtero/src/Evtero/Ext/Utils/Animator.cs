/*
 * Runs value animations on a frame pulse. Each Animate call sets the start value at once, then
 * subscribes a step that adds up elapsed milliseconds and passes the interpolated value to the
 * setter. When the duration is reached, the step writes the end value and unsubscribes. A list of
 * stop callbacks tracks every running animation so Dispose can cancel them all. The returned task
 * gives true when the animation finishes on its own and false when it is stopped. The public
 * overloads differ only in value type and in how the fraction is shaped: linear, eased or tweened.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evtero.Ext.Utils
{
    public class Animator : IAnimator
    {
        private readonly IFramePulse _pulse;
        /// <summary>
        /// Holds one stop delegate for each animation still running. An entry is removed when its
        /// animation finishes or is stopped.
        /// </summary>
        private readonly List<Action> _stops = new List<Action>();

        public Animator(IFramePulse pulse)
        {
            _pulse = pulse;
        }

        public Task LinearInterpolationAsync(float duration, float from, float to, Action<float> setter)
        {
            return Animate(duration, from, to, setter, (a, b, t) => a + (b - a) * t);
        }

        public Task LinearInterpolationAsync(float duration, int from, int to, Action<int> setter)
        {
            // Integer values are interpolated as double and then rounded. For example, 0 to 10 at
            // t = 0.25 gives 2.5, which Math.Round's default banker's rounding turns into 2.
            return Animate(duration, from, to, setter, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t));
        }

        public Task LinearInterpolationAsync(float duration, long from, long to, Action<long> setter)
        {
            return Animate(duration, from, to, setter, (a, b, t) => (long)Math.Round(a + (b - a) * (double)t));
        }

        public Task LinearInterpolationAsync(float duration, double from, double to, Action<double> setter)
        {
            return Animate(duration, from, to, setter, (a, b, t) => a + (b - a) * t);
        }

        /// <summary>
        /// The task is discarded, so the caller cannot await completion or see whether the
        /// animation was stopped.
        /// </summary>
        public void LinearInterpolation(float duration, float from, float to, Action<float> setter)
        {
            LinearInterpolationAsync(duration, from, to, setter);
        }

        public void LinearInterpolation(float duration, int from, int to, Action<int> setter)
        {
            LinearInterpolationAsync(duration, from, to, setter);
        }

        public void LinearInterpolation(float duration, long from, long to, Action<long> setter)
        {
            LinearInterpolationAsync(duration, from, to, setter);
        }

        public void LinearInterpolation(float duration, double from, double to, Action<double> setter)
        {
            LinearInterpolationAsync(duration, from, to, setter);
        }

        public void LinearInterpolation(float duration, float from, float to, Action<float> setter, Func<float, float> easing)
        {
            Animate(duration, from, to, setter, Eased(easing));
        }

        public void LinearInterpolation<T>(float duration, T from, T to, Action<T> setter, Func<T, T, float, T> interpolate)
        {
            Animate(duration, from, to, setter, interpolate);
        }

        public void Interpolation<T>(float duration, T from, T to, Action<T> setter, Func<T, T, float, T> interpolate)
        {
            Animate(duration, from, to, setter, interpolate);
        }

        public void LinearInterpolationWithDone(float duration, float from, float to, Action<float> setter, Func<float, float> easing, Action onDone)
        {
            // onDone runs only when the animation reaches its end. A stop caused by Dispose gives
            // false, so onDone is skipped. ExecuteSynchronously asks for this check to run inline
            // where the task is completed.
            Animate(duration, from, to, setter, Eased(easing)).ContinueWith(t =>
            {
                if (t.Result && onDone != null)
                    onDone();
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        public void LinearInterpolation(float duration, float from, float to, Action<float> setter, Func<float, float, float, float> tweener)
        {
            Animate(duration, from, to, setter, Tweened(tweener));
        }

        public void LinearInterpolationWithDone(float duration, float from, float to, Action<float> setter, Func<float, float, float, float> tweener, Action onDone)
        {
            Animate(duration, from, to, setter, Tweened(tweener)).ContinueWith(t =>
            {
                if (t.Result && onDone != null)
                    onDone();
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        private static Func<float, float, float, float> Tweened(Func<float, float, float, float> tweener)
        {
            if (tweener == null)
                return (a, b, t) => a + (b - a) * t;
            // The tweener is called as (time, start, change), where time is the 0 to 1 fraction
            // and not milliseconds. For example, 10 to 30 at t = 0.5 becomes tweener(0.5, 10, 20).
            return (a, b, t) => tweener(t, a, b - a);
        }

        private static Func<float, float, float, float> Eased(Func<float, float> easing)
        {
            if (easing == null)
                return (a, b, t) => a + (b - a) * t;
            // The easing function reshapes only the fraction. With easing t*t, an animation from 0
            // to 100 at t = 0.5 gives 25.
            return (a, b, t) => a + (b - a) * easing(t);
        }

        public Task<bool> Animate<T>(float duration, T from, T to, Action<T> setter, Func<T, T, float, T> interpolate)
        {
            var completion = new TaskCompletionSource<bool>();
            var elapsed = 0f;
            // step and stop are declared as null first so that each lambda can refer to the other
            // and to itself when it unsubscribes.
            Action<float> step = null;
            Action stop = null;
            stop = () =>
            {
                _pulse.FramePulsate -= step;
                _stops.Remove(stop);
                // TrySetResult returns without error if the task already has a result, where
                // SetResult would throw.
                completion.TrySetResult(false);
            };
            step = milliseconds =>
            {
                elapsed += milliseconds;
                // A duration of zero or less jumps to the end value on the first frame. With a
                // duration of 200 and 16 ms frames, the value reaches t = 0.96 at 192 ms and is
                // set to the end value at 208 ms.
                if (duration <= 0 || elapsed >= duration)
                {
                    setter(to);
                    _pulse.FramePulsate -= step;
                    _stops.Remove(stop);
                    completion.TrySetResult(true);
                    return;
                }
                setter(interpolate(from, to, elapsed / duration));
            };
            // The start value is shown right away, before the first frame arrives.
            setter(from);
            _stops.Add(stop);
            _pulse.FramePulsate += step;
            return completion.Task;
        }

        public void Dispose()
        {
            // Loops over a copy because each stop removes itself from _stops.
            foreach (var stop in _stops.ToArray())
                stop();
        }
    }
}
