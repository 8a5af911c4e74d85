/*
 * Supplies the event bus with fixed settings. RaiseIfSubscribersOnDispose and
 * RethrowHandlersExceptions are both false and have no setter, and logging is configured during
 * construction.
 */
using EventBus;
using EventBus.Logs;

namespace BRITEVEX.EventBusExtensions.Topics {
    public class EventBusConfiguration: IEventBusConfiguration {
        private bool _raiseIfSubscribersOnDispose;
        private bool _rethrowHandlersExceptions;

        public LogsConfiguration LogsConfiguration { get; private set; }
        public bool RaiseIfSubscribersOnDispose => _raiseIfSubscribersOnDispose;
        public bool RethrowHandlersExceptions => _rethrowHandlersExceptions;
        
        public EventBusConfiguration() {
            _raiseIfSubscribersOnDispose = false;
            _rethrowHandlersExceptions = false;
            SetupLogsConfiguration();
        }

        private void SetupLogsConfiguration() {
            LogsConfiguration = new LogsConfiguration();
            // Only the Jackpots topic is narrowed to warning, error and fatal logs; all other
            // topics keep the LogsConfiguration defaults.
            LogsConfiguration.SetForTopic(EventBusTopics.Jackpots, LogLevel.WarnErrFatal);
        }
    }
}
