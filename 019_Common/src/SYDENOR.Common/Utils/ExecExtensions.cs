using System;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils
{
    /// <summary>
    /// Exec.AsyncBlock written on the action itself (DrinksOnUsController: responseFunc.AsyncBlock().With(...).Build()).
    /// </summary>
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
