/*
 * Adds an event streaming target to a logging configuration and later hands that target its event
 * stream. The target is created only in AddExtraTargets and is kept in a static field shared by
 * both calls. AddExtraTargets must therefore run before ProvideEventStreaming.
 */
using XLog;
using EventStreaming;
using DynamicConfig;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Context;
using EventStreamingTarget = BRITEVEX.Shared.Analytics.EventStreamingTarget;

namespace BRITEVEX.Shared.Dev.Logging
{
    public static class RenvatraLogConfigurator
    {
        private static EventStreamingTarget _eventStreamingTarget;

        public static void AddExtraTargets(LogConfig config)
        {
            AddEventStreamingTarget(config);
        }

        public static void ProvideEventStreaming(IEventStreaming eventStreaming)
        {
            // Throws a null reference error if AddExtraTargets has not run yet, because the field
            // is still unset.
            _eventStreamingTarget.ProvideEventStreaming(eventStreaming);
        }

        private static void AddEventStreamingTarget(LogConfig config)
        {
            _eventStreamingTarget = new EventStreamingTarget();
            // Debug and Info are passed as the level bounds for this target.
            config.AddTarget(LogLevel.Debug, LogLevel.Info, _eventStreamingTarget);
        }
    }
}
