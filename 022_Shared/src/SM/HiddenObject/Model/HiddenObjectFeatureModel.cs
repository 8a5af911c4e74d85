/*
 * Stores a finish time and derives the remaining time from the current UTC clock.
 */
using System;

namespace SM.HiddenObject.Model
{
    public class HiddenObjectFeatureModel
    {
        public HiddenObjectFeatureModel(DateTime finishTime)
        {
            FinishTime = finishTime;
        }

        public DateTime FinishTime { get; }

        public TimeSpan TimeLeft
        {
            get
            {
                // Recomputed on every read and never negative. For example, finish at 10:00 UTC
                // with now 09:58 gives two minutes, while now 10:05 gives zero.
                var left = FinishTime - DateTime.UtcNow;
                return left > TimeSpan.Zero ? left : TimeSpan.Zero;
            }
        }
    }
}
