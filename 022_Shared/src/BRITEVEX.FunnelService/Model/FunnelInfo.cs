/*
 * Read-only snapshot of one funnel key's statistics: last start, last end and average duration in
 * seconds. The constructor throws an exception for a start later than the end, a negative average
 * or a null key.
 */
using System;
using JetBrains.Annotations;

namespace BRITEVEX.FunnelService.Model
{
    public class FunnelInfo
    {
        public readonly string FunnelKey;
        public readonly DateTime LastFunnelStart;
        public readonly DateTime LastFunnelEnd;
        public readonly float AvgFunnelDurationSec;

        public FunnelInfo(
            [NotNull] string funnelKey,
            DateTime lastFunnelStart,
            DateTime lastFunnelEnd,
            float avgFunnelDurationSec)
        {
            // This is checked before the key, so a bad time range throws ArgumentException even
            // when the key is null.
            if (lastFunnelStart > lastFunnelEnd )
            {
                throw new ArgumentException("lastFunnelStart > lastFunnelEnd");
            }

            if (avgFunnelDurationSec < 0)
            {
                throw new ArgumentException("lastFunnelStart must be non-negative");
            }
            FunnelKey = funnelKey ?? throw new ArgumentNullException(nameof(funnelKey));
            LastFunnelStart = lastFunnelStart;
            LastFunnelEnd = lastFunnelEnd;
            AvgFunnelDurationSec = avgFunnelDurationSec;
        }
    }
}
