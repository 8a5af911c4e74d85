/*
 * Forwards each reported exception to ExceptionReported subscribers; the event starts with a no-op
 * handler, so raising it needs no null check.
 */
using System;

namespace Core.Crashes
{
    public class ExceptionReporter : IExceptionReporter
    {
        public event Action<Exception> ExceptionReported = _ => { };

        public void ReportException(Exception exception)
        {
            ExceptionReported(exception);
        }
    }
}
