// Stand-in for XLog's LogLevel (XLog logging library). Fine/Verbose and Warning are the names older XLog versions used.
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
    }
}
