/*
 * The other half of the partial TaskUtils class, holding a completed task and adapters that turn
 * an event into a task. Every member forwards unchanged to Core.Utils.TaskUtils.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evtero.Ext
{
    public static partial class TaskUtils
    {
        public static Task CompletedTask
        {
            get { return global::Core.Utils.TaskUtils.CompletedTask; }
        }

        /// <summary>
        /// subscribe and unsubscribe each receive the handler to attach to the event or detach from
        /// it. When the task completes and how cancellation is handled are decided by the Core
        /// implementation.
        /// </summary>
        public static Task FromEvent(Action<Action> subscribe, Action<Action> unsubscribe, CancellationToken cancellationToken = default(CancellationToken))
        {
            return global::Core.Utils.TaskUtils.FromEvent(subscribe, unsubscribe, cancellationToken);
        }

        public static Task<T> FromEvent<T>(Action<Action<T>> subscribe, Action<Action<T>> unsubscribe, CancellationToken cancellationToken = default(CancellationToken))
        {
            return global::Core.Utils.TaskUtils.FromEvent(subscribe, unsubscribe, cancellationToken);
        }
    }
}
