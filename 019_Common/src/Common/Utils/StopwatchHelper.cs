/*
 * Times a block of code. Profile returns a Measurement whose stopwatch starts on construction.
 * Disposing the Measurement stops the watch and writes the message with the elapsed time through a
 * writer. Without a writer, the text goes to Log.Debug under LogCategory.Core after passing
 * through EscapeFormattingBraces.
 */
using System;
using System.Diagnostics;
using BRITEVEX.Shared.Logging;
using Evtero.Ext;

namespace SYDENOR.Common.Utils
{
    public class StopwatchHelper
    {
        public class Measurement : IDisposable
        {
            private readonly string _message;
            private readonly Stopwatch _stopWatch;
            private readonly Action<string> _writer;
            public Measurement(string message, Action<string> writer)
            {
                _writer = writer;
                _stopWatch = Stopwatch.StartNew();
                _message = message;
            }

            public long Timing
            {
                // Readable while the watch runs; gives whole milliseconds elapsed so far, or the
                // final total after Dispose.
                get { return _stopWatch.ElapsedMilliseconds; }
            }

            #region IDisposable

            public void Dispose()
            {
                _stopWatch.Stop();
                LogTime();
            }
            #endregion

            private void LogTime()
            {
                // Message is argument 1 and time is argument 0. For example, "Load" with 1234.5 ms
                // gives "Load took '1,235 ms'", since N0 rounds and adds group separators for the
                // current culture.
                _writer(string.Format("{1} took '{0:N0} ms'", _stopWatch.Elapsed.TotalMilliseconds, _message));
            }
        }

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("StopwatchHelper");

        public static Measurement Profile(string msg, Action<string> writer = null)
        {
            return new Measurement(msg, writer ?? (s => Log.Debug(LogCategory.Core, s.EscapeFormattingBraces())));
        }

        /// <summary>
        /// Overload for format-style writers: the text is escaped and passed with an empty argument
        /// array, and a null writer falls back to the debug log.
        /// </summary>
        public static Measurement Profile(string msg, Action<string, object[]> writer)
        {
            // Default writer, replaced below when a writer is given.
            Action<string> singleParamWriter = s => Log.Debug(LogCategory.Core, s.EscapeFormattingBraces());
            if (writer != null)
            {
                singleParamWriter = s => writer(s.EscapeFormattingBraces(), new object[0]);
            }

            return new Measurement(msg, singleParamWriter);
        }
    }
}
