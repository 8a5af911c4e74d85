/*
 * Forwards both Run overloads and their optional cancellation token, unchanged, to the methods of
 * the same name in Core.Utils.TaskUtils, so code in Evtero.Ext can call them through this partial
 * class.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evtero.Ext
{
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
