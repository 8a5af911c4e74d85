/*
 * Animates a single double toward a target on frame pulses and remembers the last value shown, so
 * the next animation can start from it. Only one run is active at a time. Calling Animate during a
 * run retargets it and restarts the timer without subscribing again. onStart fires only on the
 * change from idle to running, and onEnd fires after the target is shown and the pulse handler is
 * removed.
 */
using System;

namespace Evtero.Ext.Utils
{
    public class ProgressAnimator : IDisposable
    {
        private readonly IFramePulse _pulse;
        private readonly Action<double> _setter;
        private readonly Action _onStart;
        private readonly Action _onEnd;
        /// <summary>
        /// When this is false, an animation to a lower value jumps straight to the target instead
        /// of moving toward it.
        /// </summary>
        private readonly bool _animateDown;
        private double _from;
        private double _to;
        private float _duration;
        private float _elapsed;
        private bool _running;

        public ProgressAnimator(IFramePulse pulse, double initialValue, Action<double> setter, Action onStart = null, Action onEnd = null, bool anim = true)
        {
            _animateDown = anim;
            _pulse = pulse;
            _setter = setter;
            _onStart = onStart;
            _onEnd = onEnd;
            LastValue = initialValue;
        }

        public double LastValue { get; private set; }

        /// <summary>
        /// Sets the remembered value without calling the setter, so nothing changes on screen until
        /// the next Animate starts from this value.
        /// </summary>
        public void SetRespinRecoveryInitialValue(double value)
        {
            LastValue = value;
        }

        public void Animate(double to, float durationMs)
        {
            Animate(LastValue, to, durationMs);
        }

        public void Animate(double from, double to, float durationMs)
        {
            // For example, with downward animation turned off, going from 80 to 20 sets the
            // duration to 0, so the next frame shows 20 and ends the run.
            if (!_animateDown && to < from)
                durationMs = 0;
            _from = from;
            _to = to;
            _duration = durationMs;
            _elapsed = 0;
            // Shows the start value at once. A retarget with an explicit from value can therefore
            // jump the display straight to that value.
            Show(from);
            if (!_running)
            {
                _running = true;
                _pulse.FramePulsate += Step;
                if (_onStart != null)
                    _onStart();
            }
        }

        private void Step(float milliseconds)
        {
            _elapsed += milliseconds;
            if (_duration <= 0 || _elapsed >= _duration)
            {
                Show(_to);
                Stop();
                if (_onEnd != null)
                    _onEnd();
                return;
            }
            // The step is linear. From 0 to 100 over 500 ms, the value shown after 125 ms is 25.
            Show(_from + (_to - _from) * (_elapsed / _duration));
        }

        private void Show(double value)
        {
            LastValue = value;
            _setter(value);
        }

        private void Stop()
        {
            // Returns early when idle, so Stop and Dispose can be called again without removing
            // the handler a second time.
            if (!_running)
                return;
            _running = false;
            _pulse.FramePulsate -= Step;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
