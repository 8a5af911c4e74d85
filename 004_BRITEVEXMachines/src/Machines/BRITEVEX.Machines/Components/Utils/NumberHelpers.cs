/*
 * Double helpers: a tolerance comparison and a percent-of-value calculation.
 */
using System;

namespace BRITEVEX.Machines.Slots.Components.Utils
{
    public static class NumberHelpers
    {
        public static bool IsDoubleEqual(this double current, double other, double epsilon = 0.00001f)
        {
            return Math.Abs(current - other) <= epsilon;
        }

        public static double GetPercentage(this double value, double percents = 1)
        {
            // For example, GetPercentage(200, 15) gives 30, and the default of 1 gives 1% of the
            // value.
            return percents * value / (double)100.0;
        }
    }
}
