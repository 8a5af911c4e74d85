/*
 * Turns a log entry into one pipe-separated line for analytics: the level, the tag, then the
 * message passed through LogFormatter.Remove. When an exception is present, " --> " and the
 * exception are appended.
 */
using System;
using BRITEVEX.Shared.Extensions;
using BRITEVEX.Shared.Logging;
using SYDENOR.Common.Utils;
using XLog;

namespace BRITEVEX.Shared.Analytics
{
    public class GoogleAnalyticsFormatter : IFormatter
    {
        public string Format(Entry info)
        {
            var stringBuilder = StaticStringBuilderPool.Get();
            stringBuilder.Append(info.LevelStr);
            stringBuilder.Append("|");
            stringBuilder.Append(info.Tag);
            stringBuilder.Append("|");
            stringBuilder.Append(LogFormatter.Remove(info.Message));
            // Example: level ERROR, tag Net, message "timeout" and no exception give
            // "ERROR|Net|timeout".
            if (info.Exception != null)
            {
                stringBuilder.Append(" --> ");
                stringBuilder.Append(info.Exception);
            }

            return stringBuilder.ToString();
        }
    }
}
