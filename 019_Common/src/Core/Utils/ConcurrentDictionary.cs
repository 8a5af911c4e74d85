/*
 * Subclass of the framework concurrent dictionary that adds no members.
 */
namespace Core.Utils
{
    public class ConcurrentDictionary<TKey, TValue> : System.Collections.Concurrent.ConcurrentDictionary<TKey, TValue>
    {
    }
}
