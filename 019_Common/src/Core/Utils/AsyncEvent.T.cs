using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Utils
{
    /// <summary>
    /// An event with an argument whose handlers return tasks: Fire awaits each handler in turn.
    /// </summary>
    public class AsyncEvent<T>
    {
        private Func<T, Task> _fired = _ => TaskUtils.CompletedTask;

        public event Func<T, Task> Fired
        {
            add
            {
                Func<T, Task> comparand;
                var current = _fired;
                do
                {
                    comparand = current;
                    current = Interlocked.CompareExchange(ref _fired, (Func<T, Task>)Delegate.Combine(comparand, value), comparand);
                }
                while (current != comparand);
            }
            remove
            {
                Func<T, Task> comparand;
                var current = _fired;
                do
                {
                    comparand = current;
                    current = Interlocked.CompareExchange(ref _fired, (Func<T, Task>)Delegate.Remove(comparand, value), comparand);
                }
                while (current != comparand);
            }
        }

        public async Task Fire(T value)
        {
            foreach (var handler in _fired.GetInvocationList().Cast<Func<T, Task>>())
                await handler(value);
        }
    }
}
