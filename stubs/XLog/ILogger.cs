// Stand-in for XLog's ILogger (XLog logging library).
using System;

namespace XLog
{
    public interface ILogger
    {
        void Trace(string message);
        void Trace(string message, Exception ex);
        void Trace(long category, string message);
        void Trace(long category, string message, Exception ex);
        void Debug(string message);
        void Debug(string message, Exception ex);
        void Debug(long category, string message);
        void Debug(long category, string message, Exception ex);
        void Info(string message);
        void Info(string message, Exception ex);
        void Info(long category, string message);
        void Info(long category, string message, Exception ex);
        void Warn(string message);
        void Warn(string message, Exception ex);
        void Warn(long category, string message);
        void Warn(long category, string message, Exception ex);
        void Error(string message);
        void Error(string message, Exception ex);
        void Error(long category, string message);
        void Error(long category, string message, Exception ex);
        void Fatal(string message);
        void Fatal(string message, Exception ex);
        void Fatal(long category, string message);
        void Fatal(long category, string message, Exception ex);
        void ErrorFormat(string format, params object[] args);
        void Log(LogLevel level, string message);
        bool IsEnabled(LogLevel level);
    }
}
