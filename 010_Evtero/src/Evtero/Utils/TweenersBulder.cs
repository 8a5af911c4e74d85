using System;

namespace Evtero.Utils
{
    /// <summary>
    /// Builds easing functions on the unit interval (t in [0, 1] to a value that starts at 0 and ends at 1) whose
    /// shape is set by a coefficient, e.g. to give each flying coin its own curve.
    /// </summary>
    public static class TweenersBulder
    {
        public static class Quad
        {
            /// <summary>
            /// The quadratic f(t) = k t^2 + (1 - k) t: k = 0 is linear, k = 1 the plain quad ease-in (t^2),
            /// 0 &lt; k &lt; 1 lies between them, k &gt; 1 first dips below 0 and then catches up faster.
            /// </summary>
            public static Func<float, float> BuildEaseInOnUnitInterval(float coefficient)
            {
                return t => coefficient * t * t + (1f - coefficient) * t;
            }
        }
    }
}
