/*
 * Lets an async lambda start an Exec builder fluently, forwarding to Exec.AsyncBlock for tasks
 * with and without results.
 */
using System;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils
{
    public static class ExecExtensions
    {
        public static ExecBuilder<T> AsyncBlock<T>(this Func<Task<T>> action)
        {
            return Exec.AsyncBlock(action);
        }

        public static ExecBuilder AsyncBlock(this Func<Task> action)
        {
            return Exec.AsyncBlock(action);
        }
    }
}
