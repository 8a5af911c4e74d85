using System;

namespace Core.Crashes
{
    /// <summary>Where code reports a handled exception that should still reach the crash reports.</summary>
    public interface IExceptionReporter
    {
        event Action<Exception> ExceptionReported;

        void ReportException(Exception exception);
    }
}
