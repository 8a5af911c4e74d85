/*
 * Declares a point where exceptions are reported and an event that announces them.
 */
using System;

namespace Core.Crashes
{
    public interface IExceptionReporter
    {
        event Action<Exception> ExceptionReported;

        void ReportException(Exception exception);
    }
}
