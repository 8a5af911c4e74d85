/*
 * Elastic ease-out for t in [0, 1]: an exponentially decaying sine with period 0.3 overshoots and
 * settles at 1; inputs outside the interval clamp to 0 or 1.
 */
using System;

namespace Evtero.Utils.Tweeners
{
    public static class Elastic
    {
        private const float Period = 0.3f;

        public static float EaseOutOnUnitInterval(float t, float amplitude = 1f)
        {
            if (t <= 0f)
                return 0f;
            if (t >= 1f)
                return 1f;
            float shift;
            // Amplitudes below 1 are raised to 1, where Asin(1) gives the same shift as Period/4;
            // the shift makes the curve start at 0 for any amplitude.
            if (amplitude < 1f)
            {
                amplitude = 1f;
                shift = Period / 4f;
            }
            else
            {
                shift = (float)(Period / (2 * Math.PI) * Math.Asin(1 / amplitude));
            }
            return (float)(amplitude * Math.Pow(2, -10 * t) * Math.Sin((t - shift) * (2 * Math.PI) / Period) + 1);
        }
    }
}
