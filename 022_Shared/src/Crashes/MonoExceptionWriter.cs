/*
 * Formats stack traces for the crash writer by giving each frame line a placeholder file and line
 * number, and supplies " - " when there is no stack trace.
 */
using System;
using Core.Crashes;

namespace SYDENOR.Common.Crashes
{
    // mono print stackTraces without line and column nums
    // here we fix this hack
    public class MonoExceptionWriter : ExceptionWriter
    {
        protected override string NoStackTrace
        {
            get { return " - "; }
        }

        protected override string FormatStackTrace(string stackTrace)
        {
            // Splits at each newline and each carriage return and drops the empty pieces, so CRLF
            // line endings leave no blank lines.
            var stackLines = stackTrace.Split(new [] {"\n", "\r"}, StringSplitOptions.RemoveEmptyEntries);
            var stackTraceModified = new System.Text.StringBuilder();

            foreach (var val in stackLines)
            {
                if (val.StartsWith("---"))
                {
                    stackTraceModified.AppendLine(val);
                }
                else
                {
                    // For example, "at A.B()" becomes "at A.B() (code.cs:1)", while separator
                    // lines starting with "---" are kept unchanged.
                    stackTraceModified.AppendFormat("{0} (code.cs:1)", val);
                    stackTraceModified.AppendLine();
                }
            }

            return stackTraceModified.ToString();
        }
    }
}
