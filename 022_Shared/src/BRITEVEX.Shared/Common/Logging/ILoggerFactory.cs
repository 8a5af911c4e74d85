/*
 * Named-logger source, so callers obtain an XLog Logger by name without going through a global log
 * manager.
 */
using XLog;

namespace BRITEVEX.Shared.Common.Logging
{
    public interface ILoggerFactory
    {
        Logger GetLogger(string name);
    }
}
