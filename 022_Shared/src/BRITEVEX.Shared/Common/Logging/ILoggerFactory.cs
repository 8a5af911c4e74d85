using XLog;

namespace BRITEVEX.Shared.Common.Logging
{
    // The shared logger factory as the arena's load extenders name it (by an alias; they take their loggers from
    // XLog's LogManager): hands out the logger of a name.
    public interface ILoggerFactory
    {
        Logger GetLogger(string name);
    }
}
