// Part of the XLog stand-in (XLog logging library): printable level names.
namespace XLog
{
    internal static class LevelNames
    {
        public static string Get(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Trace: return "TRACE";
                case LogLevel.Debug: return "DEBUG";
                case LogLevel.Info: return "INFO";
                case LogLevel.Warn: return "WARN";
                case LogLevel.Error: return "ERROR";
                case LogLevel.Fatal: return "FATAL";
                default: return "NONE";
            }
        }

        public static string Format(Entry entry)
        {
            string text = entry.TimeStamp.ToString("HH:mm:ss:fff") + "|" + entry.LevelStr + "|" + entry.Tag + "|" + entry.Message;
            return entry.Exception != null ? text + " --> " + entry.Exception : text;
        }
    }
}
