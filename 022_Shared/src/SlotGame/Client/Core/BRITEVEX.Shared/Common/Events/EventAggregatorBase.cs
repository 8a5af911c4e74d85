/*
 * Base for event aggregators, supplying development-only event logging and a helper that turns a
 * subject into an already-connected replay stream.
 */
using System;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using XLog;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Shared
{
    public abstract class EventAggregatorBase : IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("EventAggregatorBase");

        /// <summary>
        /// Calls to this method are removed at compile time unless DEV_BUILD is defined where they
        /// are made.
        /// </summary>
        [Conditional("DEV_BUILD")]
        protected static void LogEvent(string evnt)
        {
            Log.Debug(LogCategory.Application | LogCategory.Event, $"Event '{evnt}' fired");
        }

        protected static IObservable<T> CreateConnectedReplay<T>(IObservable<T> subject)
        {
            var connectable = subject.Replay();
            // Connecting at once starts recording values before anyone subscribes.
            connectable.Connect();
            Core.Events.ObservableReplayExtensions.RegisterReplay(subject, connectable);
            return connectable;
        }

        public virtual void Dispose()
        {
        }
    }
}
