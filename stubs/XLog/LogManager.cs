// Stand-in for XLog's LogManager (XLog logging library): hands out loggers; Init sets the config they write through.
namespace XLog
{
    public class LogManager
    {
        public static LogManager Default { get; } = new LogManager();

        public LogConfig Config { get; private set; }

        public static void Init(LogConfig config)
        {
            Default.Config = config;
        }

        public Logger GetLogger(string tag) => new Logger(this, tag, null);

        public Logger GetLogger(string tag, LogConfig config) => new Logger(this, tag, config);

        public Logger GetLogger<T>() => GetLogger(typeof(T).Name);

        public Logger GetLogger(System.Type type) => GetLogger(type.Name);

        public void Flush()
        {
            Config?.Flush();
        }
    }
}
