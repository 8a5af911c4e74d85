/*
 * Writes an exception and its inner exceptions as text, outermost first and separated by a
 * caused-by line, giving each one's type name, message and stack trace.
 */
using System;
using System.IO;

namespace Core.Crashes
{
    public class ExceptionWriter
    {
        protected virtual string NoStackTrace => "(no stack trace)";

        public void Write(TextWriter writer, Exception exception)
        {
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e != exception)
                {
                    writer.WriteLine("--- Caused by ---");
                }
                writer.WriteLine("{0}: {1}", e.GetType().FullName, e.Message);
                // Subclasses can reformat traces or change the placeholder used when a trace is
                // null or empty.
                writer.WriteLine(string.IsNullOrEmpty(e.StackTrace) ? NoStackTrace : FormatStackTrace(e.StackTrace).TrimEnd());
            }
        }

        protected virtual string FormatStackTrace(string stackTrace)
        {
            return stackTrace;
        }
    }
}
