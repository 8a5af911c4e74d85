/*
 * Registers a fixed set of named log categories with the default XLog configuration and adds a
 * logger lookup keyed by type name. The registrations run once, when LogCategory is first touched,
 * as static field initializers in declaration order, and each resulting long identifier is
 * read-only afterward.
 */
using XLog;
using static XLog.LogManager;

namespace SYDENOR.Common.Logging
{
    public static class LogCategory
    {
        /// <summary>
        /// Registration goes to LogManager.Default's config during type initialization, so that
        /// config must exist before any code reads one of these fields; nameof makes the registered
        /// name the field name, e.g. "Messaging".
        /// </summary>
        public static readonly long Messaging = Default.Config.CategoryRegistrar.Register(nameof(Messaging));
        public static readonly long Network = Default.Config.CategoryRegistrar.Register(nameof(Network));
        public static readonly long Feature = Default.Config.CategoryRegistrar.Register(nameof(Feature));
        public static readonly long UiEngine = Default.Config.CategoryRegistrar.Register(nameof(UiEngine));
        public static readonly long Application = Default.Config.CategoryRegistrar.Register(nameof(Application));
        public static readonly long Core = Default.Config.CategoryRegistrar.Register(nameof(Core));
        public static readonly long ThirdParty = Default.Config.CategoryRegistrar.Register(nameof(ThirdParty));
        public static readonly long Machine = Default.Config.CategoryRegistrar.Register(nameof(Machine));
        public static readonly long Payments = Default.Config.CategoryRegistrar.Register(nameof(Payments));
        public static readonly long Performance = Default.Config.CategoryRegistrar.Register(nameof(Performance));
        public static readonly long Resources = Default.Config.CategoryRegistrar.Register(nameof(Resources));
        public static readonly long Dispose = Default.Config.CategoryRegistrar.Register(nameof(Dispose));
        public static readonly long Social = Default.Config.CategoryRegistrar.Register(nameof(Social));
        public static readonly long Event = Default.Config.CategoryRegistrar.Register(nameof(Event));
        public static readonly long Api = Default.Config.CategoryRegistrar.Register(nameof(Api));
        public static readonly long Create = Default.Config.CategoryRegistrar.Register(nameof(Create));
        public static readonly long Read = Default.Config.CategoryRegistrar.Register(nameof(Read));
        public static readonly long Update = Default.Config.CategoryRegistrar.Register(nameof(Update));
        public static readonly long Delete = Default.Config.CategoryRegistrar.Register(nameof(Delete));
        public static readonly long Add = Default.Config.CategoryRegistrar.Register(nameof(Add));
        public static readonly long Init = Default.Config.CategoryRegistrar.Register(nameof(Init));
        public static readonly long EventStreaming = Default.Config.CategoryRegistrar.Register(nameof(EventStreaming));
        public static readonly long RestMessaging = Default.Config.CategoryRegistrar.Register(nameof(RestMessaging));
        public static readonly long Gc = Default.Config.CategoryRegistrar.Register(nameof(Gc));
    }

    public static class XLogManagerExtensions
    {
        /// <summary>
        /// The logger is named by typeof(T).Name, the short name without namespace, so same-named
        /// types in different namespaces share a logger name; a generic type gives a name like
        /// List`1. A null config is passed straight through.
        /// </summary>
        public static Logger GetLogger<T>(this LogManager manager, LogConfig config = null)
        {
            return manager.GetLogger(typeof(T).Name, config);
        }
    }
}
