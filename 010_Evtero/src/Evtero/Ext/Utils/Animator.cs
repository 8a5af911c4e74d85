using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evtero.Ext.Utils
{
    /// <summary>
    /// Animates values over the frames of a pulse: each frame sets the value interpolated for the time passed,
    /// the last frame sets the end value. Disposing stops every running animation where it stands.
    /// </summary>
    public class Animator : IAnimator
    {
        private readonly IFramePulse _pulse;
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

        /// <summary>Like LinearInterpolation, with the share of time passed first run through the easing (none when null).</summary>
        public void LinearInterpolation(float duration, float from, float to, Action<float> setter, Func<float, float> easing)
        {
            Animate(duration, from, to, setter, Eased(easing));
        }

        /// <summary>Like LinearInterpolation, the value given by the interpolation (from, to, share of time passed), e.g. MathHelper.LinearInterpolation.</summary>
        public void LinearInterpolation<T>(float duration, T from, T to, Action<T> setter, Func<T, T, float, T> interpolate)
        {
            Animate(duration, from, to, setter, interpolate);
        }

        /// <summary>Other versions' name of the generic LinearInterpolation: the value given by the interpolation (from, to, share of time passed).</summary>
        public void Interpolation<T>(float duration, T from, T to, Action<T> setter, Func<T, T, float, T> interpolate)
        {
            Animate(duration, from, to, setter, interpolate);
        }

        /// <summary>Like LinearInterpolation with easing; onDone runs once the end value is set (not when stopped).</summary>
        public void LinearInterpolationWithDone(float duration, float from, float to, Action<float> setter, Func<float, float> easing, Action onDone)
        {
            Animate(duration, from, to, setter, Eased(easing)).ContinueWith(t =>
            {
                if (t.Result && onDone != null)
                    onDone();
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>Like LinearInterpolation, the value given by a tweener (share of time passed, from, change), as Evtero.Tweeners' functions take them.</summary>
        public void LinearInterpolation(float duration, float from, float to, Action<float> setter, Func<float, float, float, float> tweener)
        {
            Animate(duration, from, to, setter, Tweened(tweener));
        }

        /// <summary>Like LinearInterpolation with a tweener; onDone runs once the end value is set (not when stopped).</summary>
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
            return (a, b, t) => tweener(t, a, b - a);
        }

        private static Func<float, float, float, float> Eased(Func<float, float> easing)
        {
            if (easing == null)
                return (a, b, t) => a + (b - a) * t;
            return (a, b, t) => a + (b - a) * easing(t);
        }

        /// <summary>Animates with the given interpolation (from, to, share of time passed in [0, 1]); the task answers
        /// true once the end value is set, false when the animation was stopped.</summary>
        public Task<bool> Animate<T>(float duration, T from, T to, Action<T> setter, Func<T, T, float, T> interpolate)
        {
            var completion = new TaskCompletionSource<bool>();
            var elapsed = 0f;
            Action<float> step = null;
            Action stop = null;
            stop = () =>
            {
                _pulse.FramePulsate -= step;
                _stops.Remove(stop);
                completion.TrySetResult(false);
            };
            step = milliseconds =>
            {
                elapsed += milliseconds;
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
            setter(from);
            _stops.Add(stop);
            _pulse.FramePulsate += step;
            return completion.Task;
        }

        public void Dispose()
        {
            foreach (var stop in _stops.ToArray())
                stop();
        }
    }
}
