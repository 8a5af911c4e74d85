// Stand-in for XLog's Logger (XLog logging library): a tagged logger writing through its config
// (its own, or the manager's current one when none was given).
using System;

namespace XLog
{
    public class Logger : ILogger
    {
        private readonly LogManager _manager;
        private readonly LogConfig _config;

        internal Logger(LogManager manager, string tag, LogConfig config)
        {
            _manager = manager;
            Tag = tag;
            _config = config;
        }

        public string Tag { get; }

        private LogConfig Config => _config ?? _manager.Config;

        public bool IsEnabled(LogLevel level)
        {
            LogConfig config = Config;
            return config != null && config.IsLevelEnabled(level);
        }

        public void Trace(string message) => Write(LogLevel.Trace, 0, message, null);
        public void Trace(string message, Exception ex) => Write(LogLevel.Trace, 0, message, ex);
        public void Trace(long category, string message) => Write(LogLevel.Trace, category, message, null);
        public void Trace(long category, string message, Exception ex) => Write(LogLevel.Trace, category, message, ex);
        public void Debug(string message) => Write(LogLevel.Debug, 0, message, null);
        public void Debug(string message, Exception ex) => Write(LogLevel.Debug, 0, message, ex);
        public void Debug(long category, string message) => Write(LogLevel.Debug, category, message, null);
        public void Debug(long category, string message, Exception ex) => Write(LogLevel.Debug, category, message, ex);
        public void Info(string message) => Write(LogLevel.Info, 0, message, null);
        public void Info(string message, Exception ex) => Write(LogLevel.Info, 0, message, ex);
        public void Info(long category, string message) => Write(LogLevel.Info, category, message, null);
        public void Info(long category, string message, Exception ex) => Write(LogLevel.Info, category, message, ex);
        // The lazy form: the message is made only when Info is written.
        public void Info(Func<string> message)
        {
            if (IsEnabled(LogLevel.Info))
            {
                Write(LogLevel.Info, 0, message(), null);
            }
        }
        public void Warn(string message) => Write(LogLevel.Warn, 0, message, null);
        public void Warn(string message, Exception ex) => Write(LogLevel.Warn, 0, message, ex);
        public void Warn(long category, string message) => Write(LogLevel.Warn, category, message, null);
        public void Warn(long category, string message, Exception ex) => Write(LogLevel.Warn, category, message, ex);
        public void Error(string message) => Write(LogLevel.Error, 0, message, null);
        public void Error(string message, Exception ex) => Write(LogLevel.Error, 0, message, ex);
        public void Error(long category, string message) => Write(LogLevel.Error, category, message, null);
        public void Error(long category, string message, Exception ex) => Write(LogLevel.Error, category, message, ex);
        public void Fatal(string message) => Write(LogLevel.Fatal, 0, message, null);
        public void Fatal(string message, Exception ex) => Write(LogLevel.Fatal, 0, message, ex);
        public void Fatal(long category, string message) => Write(LogLevel.Fatal, category, message, null);
        public void Fatal(long category, string message, Exception ex) => Write(LogLevel.Fatal, category, message, ex);

        public void ErrorFormat(string format, params object[] args) => Write(LogLevel.Error, 0, string.Format(format, args), null);

        public void Log(LogLevel level, string message) => Write(level, 0, message, null);
        public void Log(LogLevel level, long category, string message) => Write(level, category, message, null);
        public void Log(LogLevel level, long category, string message, Exception ex) => Write(level, category, message, ex);

        private void Write(LogLevel level, long category, string message, Exception ex)
        {
            LogConfig config = Config;
            if (config == null || !config.IsEnabled)
            {
                return;
            }
            config.Write(new Entry(level, Tag, category, message, ex));
        }
    }
}
