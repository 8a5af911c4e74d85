// Stand-in for XLog's LogLevel (XLog logging library). Fine/Verbose, Warning and the upper-case names are the names older XLog versions used.
namespace XLog
{
    public enum LogLevel
    {
        None = 0,
        Trace = 1,
        Fine = Trace,
        Verbose = Trace,
        Debug = 2,
        Info = 3,
        Warn = 4,
        Warning = Warn,
        Error = 5,
        Fatal = 6,
        DEBUG = Debug,
        INFO = Info,
        WARN = Warn,
        ERROR = Error,
        FATAL = Fatal,
    }
}
