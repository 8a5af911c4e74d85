/*
 * Checks Animator.LinearInterpolationWithDone driven by a frame pulse fired by hand: each value
 * passes through the tweener, and the done callback runs only after the end value has been
 * reported.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Ext.Utils;
using Xunit;

namespace Renvatra.Tests.Evtero.OldScene
{
    public class AnimatorTweenerTests
    {
        private sealed class Pulse : IFramePulse
        {
            public event Action<float> FramePulsate;
            public void Frame(float ms) { FramePulsate?.Invoke(ms); }
        }

        [Fact]
        public void A_tweener_gets_time_share_start_and_change_and_done_runs_after_the_end_value()
        {
            var pulse = new Pulse();
            var values = new List<float>();
            var done = false;
            // 100 ms from 0.6 to 1 with quad ease-in gives 0.6 first, then 0.7 at 50 ms (0.6 + 0.4
            // × 0.5²), then 1 at 100 ms.
            new Animator(pulse).LinearInterpolationWithDone(100, 0.6f, 1f, values.Add,
                (r, x0, dx) => Tweeners.Quad.EaseIn(r, x0, dx), () => done = values[values.Count - 1] == 1f);

            pulse.Frame(50);
            Assert.False(done);
            pulse.Frame(50);

            Assert.Equal(new[] { 0.6f, 0.7f, 1f }, values, (a, b) => Math.Abs(a - b) < 1e-5f);
            Assert.True(done);
        }
    }
}
