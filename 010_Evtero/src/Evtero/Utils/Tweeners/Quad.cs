/*
 * Quadratic easings on [0, 1]: ease-in is t² and ease-out is t(2 − t), so 0.5 gives 0.25 and 0.75;
 * a static field exposes ease-in as a Func.
 */
using System;

namespace Evtero.Utils.Tweeners
{
    public static class Quad
    {
        public static readonly Func<float, float> EaseInOnUnitIntervalDelegate = EaseInOnUnitInterval;

        public static float EaseInOnUnitInterval(float t)
        {
            return t * t;
        }

        public static float EaseOutOnUnitInterval(float t)
        {
            return t * (2f - t);
        }
    }
}
