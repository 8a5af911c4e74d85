// Part of the small working replacement of the XLog logging library (not served by any registry).
using System;
using System.Linq;

namespace XLog
{
    /// <summary>
    /// Shortens an exception's text for reports: drops the runtime's async plumbing frames
    /// (awaiters, rethrow points, "end of stack trace" markers) and keeps the rest in order.
    /// </summary>
    public static class ExceptionUtil
    {
        static readonly string[] NoiseMarkers =
        {
            "--- End of stack trace from previous location",
            "at System.Runtime.CompilerServices.TaskAwaiter",
            "at System.Runtime.CompilerServices.ConfiguredTaskAwaitable",
            "at System.Runtime.ExceptionServices.ExceptionDispatchInfo",
            "at System.Threading.ExecutionContext.Run",
            "at System.Runtime.CompilerServices.AsyncMethodBuilderCore",
        };

        public static string CleanStackTrace(this string stackTrace)
        {
            if (string.IsNullOrEmpty(stackTrace))
                return stackTrace;

            var lines = stackTrace.Replace("\r\n", "\n").Split('\n');
            return string.Join("\n", lines.Where(line => !NoiseMarkers.Any(marker => line.TrimStart().StartsWith(marker, StringComparison.Ordinal))));
        }
    }
}
