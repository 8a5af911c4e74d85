using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evtero.Ext
{
    // Evtero.Ext.TaskUtils, as files call it fully qualified (ExecutionStrategies' popups built off the UI thread):
    // forwards to Core.Utils.TaskUtils, the one counted runner. The class's other members are in TaskUtils.cs.
    public static partial class TaskUtils
    {
        public static Task Run(Action action, CancellationToken cancellationToken = default(CancellationToken))
        {
            return global::Core.Utils.TaskUtils.Run(action, cancellationToken);
        }

        public static Task<T> Run<T>(Func<T> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            return global::Core.Utils.TaskUtils.Run(func, cancellationToken);
        }
    }
}
