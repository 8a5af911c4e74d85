/*
 * Writes machine-category log lines only in builds that define DEV_BUILD.
 */
using System;
using System.Diagnostics;
using ApiCommunication.Utils;
using SYDENOR.Common.Logging;
using XLog;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public static class LoggingUtils
    {
        /// <summary>
        /// Calls to this method are dropped, together with their arguments, from any build without
        /// DEV_BUILD defined.
        /// </summary>
        [Conditional("DEV_BUILD")]
        public static void WriteToLog(Logger log, string logText, object data = null)
        {
            // At trace level, the optional data object is dumped after a line break. Otherwise
            // only the text is logged at debug level, and the data is ignored.
            if (log.IsEnabled(LogLevel.Trace))
            {
                log.Trace(LogCategory.Machine,
                    logText +
                    (data != null
                        ? string.Format(", Data: {0}{1}", Environment.NewLine, ObjectDumper.Dump(data))
                        : string.Empty));
            }
            else
            {
                log.Debug(LogCategory.Machine, logText);
            }
        }
    }
}
