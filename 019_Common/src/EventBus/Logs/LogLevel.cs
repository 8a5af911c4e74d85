/*
 * Bit-flag log levels, each a distinct power of two, so levels combine with bitwise OR.
 */
using System;

namespace EventBus.Logs
{
    [Flags]
    public enum LogLevel
    {
        None = 0,
        Trace = 1,
        Debug = 2,
        Info = 4,
        Warn = 8,
        Error = 16,
        Fatal = 32,
        WarnErrFatal = Warn | Error | Fatal,
        All = Trace | Debug | Info | WarnErrFatal,
    }
}
