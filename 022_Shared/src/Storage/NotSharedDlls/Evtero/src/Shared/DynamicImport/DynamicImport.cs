/*
 * Runs the given action on the thread pool with Task.Run and returns the task that tracks it.
 */
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.DynamicImport
{
    public static class DynamicImport
    {
        public static Task Import(Action action)
        {
            return Task.Run(action);
        }
    }
}
