/*
 * Keeps one stopwatch per tag for measuring time between events. StartTimer resets that tag's
 * stopwatch and starts it. ApplyTimer reads the elapsed milliseconds without stopping it, so
 * repeated applies report growing values under "time_elapsed_ms".
 */
using SYDENOR.Common.Utils;
using System.Diagnostics;
using System.Collections.Generic;

namespace BRITEVEX.Analytics.EventStreaming
{
    public class TimerContext
    {
        public const string TimeElapsedKey = "time_elapsed_ms";
        readonly TagObjectPool<Stopwatch> _timers = new TagObjectPool<Stopwatch>(() => new Stopwatch(), 8);

        internal void StartTimer(string tag)
        {
            _timers.GetOrCreate(tag).Restart();
        }

        internal KeyValuePair<string, string> ApplyTimer(string tag)
        {
            var stopwatch = _timers.GetOrCreate(tag);
            return new KeyValuePair<string, string>(TimeElapsedKey, stopwatch.ElapsedMilliseconds.ToString());
        }
    }
}
