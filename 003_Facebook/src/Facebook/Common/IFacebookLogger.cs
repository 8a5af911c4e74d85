/*
 * A logging sink with two Write overloads, one for format arguments and one for an exception, and
 * six severity levels numbered from Trace (0) to Fatal (5).
 */
using System;

namespace Facebook.Common
{

    public interface IFacebookLogger
    {
        void Write(LogLevel level, string message, params object[] ps);
        void Write(LogLevel level, string message, Exception ex = null);
    }

    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
