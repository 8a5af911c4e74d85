/*
 * Each curve takes r, the progress through the tween, and returns a value that runs from x0 at r =
 * 0 to x0 + dx at r = 1. The OnUnitInterval variants ignore x0 and dx and return the eased r
 * itself. EaseInOut doubles r, applies the in-curve to the first half and a mirrored out-curve to
 * the second, and meets at x0 + dx/2. r is not clamped.
 */
using System;

namespace Evtero
{
    /// <summary>
    /// Tweener contains a set of static functions that interpolate a tween's properties.
    /// </summary>
    public static class Tweeners
    {
        public static float LinearOnUnitInterval(float r, float x0, float dx)
        {
            return r;
        }

        public static class Quad
        {
            public static float EaseInOnUnitInterval(float r, float x0, float dx)
            {
                return r * r;
            }

            /// <summary>
            /// Equals 1 - (1 - r)², the mirror of r²: 0.5 gives 0.75.
            /// </summary>
            public static float EaseOutOnUnitInterval(float r, float x0, float dx)
            {
                return -r * (r - 2);
            }

            public static float EaseIn(float r, float x0, float dx)
            {
                return dx * r * r + x0;
            }
            public static float EaseOut(float r, float x0, float dx)
            {
                return -dx * r * (r - 2) + x0;
            }

            public static float EaseInOut(float r, float x0, float dx)
            {
                r *= 2;
                if(r < 1)
                {
                    return dx * 0.5f * r * r + x0;
                }
                // Second half: with r from 1 to 2, -((r - 1)(r - 3) - 1) rises from 1 to 2, so
                // after halving the value goes from dx/2 to dx.
                return -dx * 0.5f * ((r - 1) * (r - 3) - 1) + x0;
            }
        }

        public static class Cubic
        {
            public static float EaseIn(float r, float x0, float dx)
            {
                return dx * r * r * r + x0;
            }

            public static float EaseOut(float r, float x0, float dx)
            {
                // The assignment r -= 1 runs before the other factors are read, since C# evaluates
                // operands left to right, so all three factors use r - 1 and the result is (r -
                // 1)³ + 1.
                return dx * ((r -= 1) * r * r + 1) + x0;
            }

            public static float EaseInOut(float r, float x0, float dx)
            {
                r *= 2;
                if(r < 1)
                {
                    return dx / 2 * r * r * r + x0;
                }
                // The same in-expression decrement: r - 2 runs from -1 to 0 over the second half,
                // giving dx/2 to dx.
                return dx / 2 * ((r -= 2) * r * r + 2) + x0;
            }
        }

        public static class Quart
        {
            public static float EaseIn(float r, float x0, float dx)
            {
                return dx * r * r * r * r + x0;
            }

            public static float EaseOut(float r, float x0, float dx)
            {
                return -dx * ((r -= 1) * r * r * r - 1) + x0;
            }
            public static float EaseInOut(float r, float x0, float dx)
            {
                r *= 2;
                if(r < 1)
                {
                    return dx / 2 * r * r * r * r + x0;
                }
                return -dx / 2 * ((r -= 2) * r * r * r - 2) + x0;
            }
        }

        public static class Quint
        {
            public static float EaseIn(float r, float x0, float dx)
            {
                return dx * r * r * r * r * r + x0;
            }

            public static float EaseOut(float r, float x0, float dx)
            {
                return dx * ((r -= 1) * r * r * r * r + 1) + x0;
            }

            public static float EaseInOut(float r, float x0, float dx)
            {
                r *= 2;
                if(r < 1)
                {
                    return dx / 2 * r * r * r * r * r + x0;
                }
                return dx / 2 * ((r -= 2) * r * r * r * r + 2) + x0;
            }
        }

        public static class Expo
        {
            public static float EaseIn(float r, float x0, float dx)
            {
                // At r = 0 the power is 2^-10, not zero, so the start is returned exactly rather
                // than a value just off x0.
                return r == 0 ? x0 : dx * (float)Math.Pow(2, 10 * (r - 1)) + x0;
            }

            public static float EaseOut(float r, float x0, float dx)
            {
                // Mirrors that: 2^-10r is not zero at r = 1, so the end value is returned exactly.
                return r == 1 ? x0 + dx : dx * (-(float)Math.Pow(2, -10 * r) + 1) + x0;
            }

            public static float EaseInOut(float r, float x0, float dx)
            {
                if(r == 0)
                    return x0;
                if(r == 1)
                    return x0 + dx;
                r *= 2f;
                if(r < 1)
                    return dx / 2 * (float)Math.Pow(2, 10 * (r - 1)) + x0;
                // --r decrements before the power is computed, so the second half uses r - 1, in 0
                // to 1.
                return dx / 2 * (-(float)Math.Pow(2, -10 * --r) + 2) + x0;
            }
        }

        public static class Sine
        {
            public static float EaseIn(float r, float x0, float dx)
            {
                return -dx * (float)Math.Cos(r * (Math.PI * 0.5)) + dx + x0;
            }

            public static float EaseOut(float r, float x0, float dx)
            {
                return dx * (float)Math.Sin(r * (Math.PI * 0.5f)) + x0;
            }

            public static float EaseInOut(float r, float x0, float dx)
            {
                return -dx / 2 * (float)(Math.Cos(Math.PI * r) - 1) + x0;
            }
        }

        public static class Circ
        {
            public static float EaseIn(float r, float x0, float dx)
            {
                // Follows a quarter circle; r outside -1 to 1 puts a negative under the root and
                // gives NaN.
                return -dx * ((float)Math.Sqrt(1 - r * r) - 1) + x0;
            }

            public static float EaseOut(float r, float x0, float dx)
            {
                return dx * (float)Math.Sqrt(1 - (r = r - 1) * r) + x0;
            }

            public static float EaseInOut(float r, float x0, float dx)
            {
                r *= 2f;
                if(r < 1)
                    return -dx / 2 * ((float)Math.Sqrt(1 - r * r) - 1) + x0;
                return dx / 2 * ((float)Math.Sqrt(1 - (r -= 2) * r) + 1) + x0;
            }
        }

        public static class Elastic
        {
            /// <summary>
            /// p is the oscillation period in units of r, and a = p/4 is a phase shift that makes
            /// the sine -1 at r = 1, so the curve lands on x0 + dx. The amplitude dx is scaled by
            /// 2^(10(r - 1)) and swells toward the end. The endpoint checks return exact values,
            /// because the power is not zero at r = 0.
            /// </summary>
            public static float EaseIn(float r, float x0, float dx, float p = 0.3f)
            {
                if(r == 0)
                    return x0;
                if(r == 1)
                    return x0 + dx;
                var s = dx;
                var a = p / 4;
                s *= (float)Math.Pow(2, 10 * (r -= 1));
                return -(s * (float)Math.Sin((r - a) * (2 * Math.PI) / p)) + x0;
            }

            /// <summary>
            /// Same period and phase, with an amplitude that shrinks as 2^-10r around x0 + dx; at r
            /// = 0 the sine term is -dx, so the start lands on x0.
            /// </summary>
            public static float EaseOut(float r, float x0, float dx, float p = 0.3f)
            {
                if(r == 0)
                    return x0;
                if(r == 1)
                    return x0 + dx;
                var s = dx;
                var a = p / 4;
                return s * (float)Math.Pow(2, -10 * r) * (float)Math.Sin((r - a) * (2 * Math.PI) / p) + dx + x0;
            }

            public static float EaseInOut(float r, float x0, float dx, float p = 0.45f)
            {
                if(r == 0)
                    return x0;
                if(r == 1)
                    return x0 + dx;
                var s = dx;
                var a = p / 4;
                r *= 2;
                if(r < 1)
                {
                    s *= (float)Math.Pow(2, 10 * (r -= 1));
                    return -0.5f * (s * (float)Math.Sin((r - a) * (2 * Math.PI) / p)) + x0;
                }
                s *= (float)Math.Pow(2, -10 * (r -= 1));
                return s * (float)Math.Sin((r - a) * (2 * Math.PI) / p) * 0.5f + dx + x0;
            }
        }

        public static class Bounce
        {
            public static float EaseIn(float r, float x0, float dx)
            {
                // Time-reversed and flipped EaseOut: r = 0.25 takes EaseOut at 0.75 and subtracts
                // it from dx.
                return dx - EaseOut(1 - r, 0, dx) + x0;
            }

            /// <summary>
            /// Four parabolic arcs with a shared curvature of 7.5625. Each later arc dips only to
            /// 0.75, 0.9375 and 0.984375 of dx, and the last reaches dx at r = 1.
            /// </summary>
            public static float EaseOut(float r, float x0, float dx)
            {
                if(r < 0.36363636363636364f)
                    return dx * (7.5625f * r * r) + x0;
                if(r < 0.72727272727272729f)
                    return dx * (7.5625f * (r -= 0.54545454545454547f) * r + 0.75f) + x0;
                if(r < 0.90909090909090906)
                    return dx * (7.5625f * (r -= 0.81818181818181823f) * r + 0.9375f) + x0;
                return dx * (7.5625f * (r -= 0.95454545454545459f) * r + 0.984375f) + x0;
            }

            public static float EaseInOut(float r, float x0, float dx)
            {
                r *= 2;
                if(r < 1)
                    return EaseIn(r, 0, dx) * 0.5f + x0;
                return EaseOut(r - 1, 0, dx) * 0.5f + dx * 0.5f + x0;
            }
        }

        public static class Back
        {
            public static float EaseIn(float r, float x0, float dx)
            {
                // s sets the overshoot: r²((s + 1)r - s) is negative until r = s/(s + 1), about
                // 0.63, so the value first dips below x0.
                float s = 1.70158f;
                return dx * r * r * ((s + 1) * r - s) + x0;
            }

            public static float EaseOut(float r, float x0, float dx)
            {
                float s = 1.70158f;
                return dx * ((r -= 1) * r * ((s + 1) * r + s) + 1) + x0;
            }

            public static float EaseInOut(float r, float x0, float dx)
            {
                float s = 1.70158f;
                r *= 2f;
                if(r < 1)
                    return dx / 2 * (r * r * (((s *= 1.525f) + 1) * r - s)) + x0;
                return dx / 2 * ((r -= 2) * r * (((s *= (1.525f)) + 1) * r + s) + 2) + x0;
            }
        }
    }
}
