namespace Core.Utils
{
    /// <summary>
    /// The thread-safe dictionary under Core.Utils, where the portable (PCL) code that lacked System.Collections.Concurrent
    /// found it; it is the framework's own.
    /// </summary>
    public class ConcurrentDictionary<TKey, TValue> : System.Collections.Concurrent.ConcurrentDictionary<TKey, TValue>
    {
    }
}
