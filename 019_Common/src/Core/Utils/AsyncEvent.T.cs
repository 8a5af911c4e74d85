namespace Core.Utils
{
    /// <summary>
    /// The event with an argument whose handlers return tasks, as callers importing Core.Utils name it: the same
    /// class as SYDENOR.Common.Utils.AsyncEvent&lt;T&gt; (Fired, Fire awaiting each handler in turn).
    /// </summary>
    public class AsyncEvent<T> : SYDENOR.Common.Utils.AsyncEvent<T>
    {
    }
}
