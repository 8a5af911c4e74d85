using System;

namespace SM.HiddenObject.Model
{
    /// <summary>
    /// The running hidden object feature: when it ends (UTC), and the time left until then (never below zero).
    /// </summary>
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
                var left = FinishTime - DateTime.UtcNow;
                return left > TimeSpan.Zero ? left : TimeSpan.Zero;
            }
        }
    }
}
