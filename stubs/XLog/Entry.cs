// Stand-in for XLog's Entry (XLog logging library): one log record handed to formatters and targets.
using System;

namespace XLog
{
    public sealed class Entry
    {
        public Entry(LogLevel level, string tag, long category, string message, Exception exception)
        {
            Level = level;
            Tag = tag;
            Category = category;
            Message = message;
            Exception = exception;
            TimeStamp = DateTime.Now;
        }

        public LogLevel Level { get; }
        public string LevelStr => LevelNames.Get(Level);
        public string Tag { get; }
        public long Category { get; }
        public string Message { get; }
        public Exception Exception { get; }
        public DateTime TimeStamp { get; }
    }
}
