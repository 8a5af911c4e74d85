/*
 * Builds a blend of linear and quadratic ease-in: coefficient 0 gives t, 1 gives t², and 0.5 at t
 * = 0.5 gives 0.375.
 */
using System;

namespace Evtero.Utils
{
    public static class TweenersBulder
    {
        public static class Quad
        {
            public static Func<float, float> BuildEaseInOnUnitInterval(float coefficient)
            {
                return t => coefficient * t * t + (1f - coefficient) * t;
            }
        }
    }
}
