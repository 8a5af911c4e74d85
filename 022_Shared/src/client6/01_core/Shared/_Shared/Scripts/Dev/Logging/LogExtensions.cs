/*
 * Reads recent log entries back out of a logging configuration. GetLogStorages uses reflection to
 * read the declared field TargetConfigs, then the Target field of each entry, and keeps only
 * targets that store logs. GetLogs asks each of those storages for its last entries and decodes
 * every byte block as UTF-8 text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using XLog;

namespace BRITEVEX.Shared.Dev.Logging
{
    public static class LogExtensions
    {
        public static IEnumerable<string> GetLogs(this LogConfig config, int count)
        {
            // The count applies to each storage separately, so two storages with a count of 5 can
            // yield up to 10 strings. The storage reads happen at call time, while the text
            // decoding is deferred until the result is enumerated.
            return from log in (from t in config.GetLogStorages() select t.GetLastLogs(count)).SelectMany(t => t).ToArray<byte[]>() select Encoding.UTF8.GetString(log, 0, log.Length);
        }

        public static IEnumerable<ILogStorage> GetLogStorages(this LogConfig @this)
        {
            try
            {
                return ((IEnumerable<object>)typeof (LogConfig).GetTypeInfo().GetDeclaredField("TargetConfigs").GetValue(@this)).Select(x => x.GetType().GetTypeInfo().GetDeclaredField("Target").GetValue(x)).OfType<ILogStorage>();
            }
            catch
            {
                // Any reflection failure, such as a missing field or a null value, yields no
                // storages instead of an exception.
                return Enumerable.Empty<ILogStorage>();
            }
        }
    }
}
